-- Sample data for the example: one customer with its contact, agency and user, and one RTF letter template.
INSERT INTO ReportDatasetCode VALUES ('CUSRR', 'CustomerReportView', 'UID', NULL);
INSERT INTO AgenciesView VALUES ('44444444-4444-4444-4444-444444444444', 'Harbor Insurance Agency');
INSERT INTO Users VALUES ('33333333-3333-3333-3333-333333333333', 'Dana Reyes');
INSERT INTO CustomerReportView VALUES ('22222222-2222-2222-2222-222222222222', '44444444-4444-4444-4444-444444444444', '55555555-5555-5555-5555-555555555555');
INSERT INTO AuxiliaryPrimaryContactReportView (EntityUID, FirstName, LastName, MailingStreet1)
    VALUES ('55555555-5555-5555-5555-555555555555', 'Jane', 'Doe', '12 Elm Street');
INSERT INTO MergeTemplateView (UID, DatasetCode, RTF) VALUES ('11111111-1111-1111-1111-111111111111', 'CUSRR',
'{\rtf1\ansi\pard {\field{\*\fldinst MERGEFIELD FirstName}{\fldrslt }} {\field{\*\fldinst MERGEFIELD LastName}{\fldrslt }}\par
{\field{\*\fldinst MERGEFIELD MailingStreet1}{\fldrslt }}\par
Your renewal is ready.\par
{\field{\*\fldinst MERGEFIELD UserName}{\fldrslt }}, {\field{\*\fldinst MERGEFIELD AgencyName}{\fldrslt }}\par
}');
