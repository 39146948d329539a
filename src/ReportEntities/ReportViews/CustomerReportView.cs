/*
 * A customer report row that also serves as a mail-merge record. The reporting service fills it
 * from table columns by name. Letter setup then adds agency and user names and the contact fields.
 * The RTF merge looks up each MERGEFIELD name as a property of this type, so template field names
 * must match these property names exactly.
 */
using System;
using Entities;

namespace ReportEntities.ReportViews
{
    public class CustomerReportView : ILetter, ILetterExtended
    {
        /// <summary>
        /// The record's own key; the tests select by it and order letters by it.
        /// </summary>
        public Guid UID { get; set; }
        /// <summary>
        /// In the tests' data, both customer rows hold the one AgenciesView row's UID and both get
        /// its Name, "Harbor".
        /// </summary>
        public Guid AgencyUID { get; set; }
        /// <summary>
        /// Links to a contact row's EntityUID. The orphan record in the tests points at itself, and
        /// its contact fields stay null.
        /// </summary>
        public Guid EntityUID { get; set; }
        /// <summary>
        /// AgencyName and UserName are not among the test table's columns; SetUpLetterInfo fills
        /// them.
        /// </summary>
        public string AgencyName { get; set; }
        public string UserName { get; set; }
        public string BusinessPhoneNumber { get; set; }
        public string CSREmail { get; set; }
        public string CSRPhoneNumber { get; set; }
        public string CompanyName { get; set; }
        public string CustomerCSRName { get; set; }
        public string CustomerProducerName { get; set; }
        public string Email { get; set; }
        public string FaxPhoneNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MI { get; set; }
        public string MailingCity { get; set; }
        public string MailingCounty { get; set; }
        public string MailingState { get; set; }
        public string MailingStreet1 { get; set; }
        public string MailingStreet2 { get; set; }
        public string MailingZip { get; set; }
        public string MobilePhoneNumber { get; set; }
        public string PhysicalCity { get; set; }
        public string PhysicalCounty { get; set; }
        public string PhysicalState { get; set; }
        public string PhysicalStreet1 { get; set; }
        public string PhysicalStreet2 { get; set; }
        public string PhysicalZip { get; set; }
        public string Prefix { get; set; }
        public string ProducerEmail { get; set; }
        public string ProducerPhoneNumber { get; set; }
        public string ResidentialPhoneNumber { get; set; }
        public string Salutation { get; set; }
        public string SecondaryFirstName { get; set; }
        public string SecondaryLastName { get; set; }
        public string SecondarySalutation { get; set; }
        public string Suffix { get; set; }
        public string Website { get; set; }
        public string ReferredBy { get; set; }

        /// <summary>
        /// Copies the agency's Name and the user's Name. A null argument leaves the matching field
        /// unchanged, which is null on a fresh row, and the RTF merge writes null as empty text.
        /// </summary>
        public void SetUpLetterInfo(User user, AgenciesView agency)
        {
            if (agency != null) AgencyName = agency.Name;
            if (user != null) UserName = user.Name;
        }
    }
}
