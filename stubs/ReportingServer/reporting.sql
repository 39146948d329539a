-- Schema of the stand-in back end (ReportingService, ThinDataService): one table per type read, columns named
-- after the properties. UIDs are lower-case text.
CREATE TABLE ReportDatasetCode (Code TEXT PRIMARY KEY, Name TEXT, Keyfield TEXT, AlternativeName TEXT);
CREATE TABLE ReportCategory (UID TEXT PRIMARY KEY, ResultCode TEXT);
CREATE TABLE ReportLayout (UID TEXT PRIMARY KEY);
CREATE TABLE ReportDisplayField (DatasetCode TEXT, FieldName TEXT, DisplayInSearch INTEGER NOT NULL DEFAULT 0);
CREATE TABLE MergeTemplateView (UID TEXT PRIMARY KEY, DatasetCode TEXT, IsWordDoc INTEGER NOT NULL DEFAULT 0, RTF TEXT, WordDoc BLOB);
CREATE TABLE CustomerReportView (UID TEXT PRIMARY KEY, AgencyUID TEXT, EntityUID TEXT);
CREATE TABLE AgenciesView (UID TEXT PRIMARY KEY, Name TEXT);
CREATE TABLE Users (UID TEXT PRIMARY KEY, Name TEXT);
CREATE TABLE AuxiliaryPrimaryContactReportView (EntityUID TEXT PRIMARY KEY,
    BusinessPhoneNumber TEXT, CSREmail TEXT, CSRPhoneNumber TEXT, CompanyName TEXT, CsrName TEXT, ProducerName TEXT, Email TEXT, FaxPhoneNumber TEXT, FirstName TEXT,
    LastName TEXT, MI TEXT, MailingCity TEXT, MailingCounty TEXT, MailingState TEXT, MailingStreet1 TEXT, MailingStreet2 TEXT, MailingZip TEXT, MobilePhoneNumber TEXT,
    PhysicalCity TEXT, PhysicalCounty TEXT, PhysicalState TEXT, PhysicalStreet1 TEXT, PhysicalStreet2 TEXT, PhysicalZip TEXT, Prefix TEXT, ProducerEmail TEXT,
    ProducerPhoneNumber TEXT, ResidentialPhoneNumber TEXT, Salutation TEXT, SecondaryFirstName TEXT, SecondaryLastName TEXT,
    SecondarySalutation TEXT, Suffix TEXT, Website TEXT, ReferredBy TEXT);
