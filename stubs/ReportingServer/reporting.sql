-- Schema of the stand-in back end (ReportingService, ThinDataService): one table per type read, columns named
-- after the properties. UIDs are lower-case text.
CREATE TABLE ReportDatasetCode (Code PRIMARY KEY, Name, Keyfield, AlternativeName);
CREATE TABLE ReportCategory (UID PRIMARY KEY, ResultCode);
CREATE TABLE ReportLayout (UID PRIMARY KEY);
CREATE TABLE ReportDisplayField (DatasetCode, FieldName, DisplayInSearch);
CREATE TABLE MergeTemplateView (UID PRIMARY KEY, DatasetCode, IsWordDoc, RTF, WordDoc);
CREATE TABLE CustomerReportView (UID PRIMARY KEY, AgencyUID, EntityUID);
CREATE TABLE AgenciesView (UID PRIMARY KEY, Name);
CREATE TABLE Users (UID PRIMARY KEY, Name);
CREATE TABLE AuxiliaryPrimaryContactReportView (EntityUID PRIMARY KEY,
    BusinessPhoneNumber, CSREmail, CSRPhoneNumber, CompanyName, CsrName, ProducerName, Email, FaxPhoneNumber,
    FirstName, LastName, MI, MailingCity, MailingCounty, MailingState, MailingStreet1, MailingStreet2, MailingZip,
    MobilePhoneNumber, PhysicalCity, PhysicalCounty, PhysicalState, PhysicalStreet1, PhysicalStreet2, PhysicalZip,
    Prefix, ProducerEmail, ProducerPhoneNumber, ResidentialPhoneNumber, Salutation, SecondaryFirstName,
    SecondaryLastName, SecondarySalutation, Suffix, Website, ReferredBy);
