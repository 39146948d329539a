/*
 * Contact fields that a letter record carries as merge values: names, salutations, mailing and
 * physical addresses, phone numbers, emails, website, and the CSR's and producer's names and
 * contact details. CustomerReportView implements it. AuxiliaryPrimaryContactReportView holds the
 * same fields under the same names, except that it uses CsrName and ProducerName.
 */
using System;

namespace ReportEntities
{
    public interface ILetterExtended
    {
        /// <summary>
        /// Read-only here. In the tests' data, a record whose EntityUID matches a contact row's
        /// EntityUID gets that contact's fields, and a record without a match keeps them null.
        /// </summary>
        Guid EntityUID { get; }
        string BusinessPhoneNumber { get; set; }
        string CSREmail { get; set; }
        string CSRPhoneNumber { get; set; }
        string CompanyName { get; set; }
        string CustomerCSRName { get; set; }
        string CustomerProducerName { get; set; }
        string Email { get; set; }
        string FaxPhoneNumber { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string MI { get; set; }
        string MailingCity { get; set; }
        string MailingCounty { get; set; }
        string MailingState { get; set; }
        string MailingStreet1 { get; set; }
        string MailingStreet2 { get; set; }
        string MailingZip { get; set; }
        string MobilePhoneNumber { get; set; }
        string PhysicalCity { get; set; }
        string PhysicalCounty { get; set; }
        string PhysicalState { get; set; }
        string PhysicalStreet1 { get; set; }
        string PhysicalStreet2 { get; set; }
        string PhysicalZip { get; set; }
        string Prefix { get; set; }
        string ProducerEmail { get; set; }
        string ProducerPhoneNumber { get; set; }
        string ResidentialPhoneNumber { get; set; }
        string Salutation { get; set; }
        string SecondaryFirstName { get; set; }
        string SecondaryLastName { get; set; }
        string SecondarySalutation { get; set; }
        string Suffix { get; set; }
        string Website { get; set; }
        string ReferredBy { get; set; }
    }
}
