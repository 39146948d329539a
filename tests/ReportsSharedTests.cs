/*
 * Integration tests that build a fresh SQLite reporting database once, from reporting.sql plus
 * seed rows, and then drive MergeHelper and Methods through the stub ReportingService and
 * RichEditDocumentServer. The seed holds the dataset code CUSRR, an RTF template and a .docx
 * template, two customer rows (one linked to a contact, one orphan), one agency, one user, two
 * categories and one layout. xUnit builds a test-class instance for every fact, so the static
 * constructor has seeded the database before any fact runs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using ReportEntities.Reports;
using ReportEntities.ReportViews;
using ReportsShared;
using Xunit;

namespace Tests
{
    public class ReportsSharedTests
    {
        /// <summary>
        /// The seed rows use these fixed Guids. The Orphan customer row uses its own UID as its
        /// EntityUID, which matches no contact row.
        /// </summary>
        static readonly Guid RtfTemplate = G(1), WordTemplate = G(2), Customer = G(3), Orphan = G(4), Agency = G(5),
            Contact = G(6), User = G(7), Category = G(8), EmptyCategory = G(9), Layout = G(10);

        /// <summary>
        /// n fills the first group and everything else is zero; for example, G(3) prints as
        /// 00000003-0000-0000-0000-000000000000.
        /// </summary>
        static Guid G(int n) => new Guid(n, 0, 0, new byte[8]);

        /// <summary>
        /// An RTF field in the exact shape that the stub's MERGEFIELD regex matches. The
        /// placeholder result "x" disappears from merged output because the whole field is
        /// replaced.
        /// </summary>
        static string Field(string name) => @"{\field{\*\fldinst MERGEFIELD " + name + @"}{\fldrslt x}}";

        static ReportsSharedTests()
        {
            // File.Delete does not throw for a missing file. Deleting first means the seed INSERTs
            // run against an empty database whenever the ReportingDatabase setting names this
            // file.
            File.Delete("reporting.db");
            using (var connection = new SqliteConnection(ConfigurationManager.AppSettings["ReportingDatabase"]))
            {
                connection.Open();
                var command = connection.CreateCommand();
                // string.Format fills {0} to {9} with the Guids in the listed order: Customer
                // links Agency and Contact, and Orphan links Agency and itself. The templates go
                // in as @Rtf and @WordDoc parameters because the RTF's braces would break
                // string.Format.
                command.CommandText = File.ReadAllText("reporting.sql") + string.Format(@"
INSERT INTO ReportDatasetCode VALUES ('CUSRR', 'CustomerReportView', 'UID', NULL);
INSERT INTO ReportCategory VALUES ('{7}', 'CUSRR'), ('{8}', NULL);
INSERT INTO ReportLayout VALUES ('{9}');
INSERT INTO ReportDisplayField VALUES ('CUSRR', 'FirstName', 1), ('CUSRR', 'FirstName', 0), ('CUSRR', 'LastName', 0);
INSERT INTO MergeTemplateView VALUES ('{0}', 'CUSRR', 0, @Rtf, NULL), ('{1}', 'CUSRR', 1, NULL, @WordDoc);
INSERT INTO CustomerReportView VALUES ('{2}', '{4}', '{5}'), ('{3}', '{4}', '{3}');
INSERT INTO AuxiliaryPrimaryContactReportView (EntityUID, FirstName, CsrName) VALUES ('{5}', 'Jane', 'Sam');
INSERT INTO AgenciesView VALUES ('{4}', 'Harbor');
INSERT INTO Users VALUES ('{6}', 'Dana');", RtfTemplate, WordTemplate, Customer, Orphan, Agency, Contact, User, Category, EmptyCategory, Layout);
                // Four fields separated by spaces, so the expected merged body is "Jane Sam Harbor
                // Dana" between \pard and \par.
                command.Parameters.AddWithValue("@Rtf", @"{\rtf1\ansi\pard " + Field("FirstName") + " " + Field("CustomerCSRName") + " "
                    + Field("AgencyName") + " " + Field("UserName") + @"\par}");
                var docx = new MemoryStream();
                // A minimal .docx: its only entry is word/document.xml, holding "Dear " and a
                // fldSimple MERGEFIELD FirstName. leaveOpen keeps docx usable after the archive's
                // disposal writes the zip directory that ToArray captures.
                using (var zip = new ZipArchive(docx, ZipArchiveMode.Create, true))
                using (var writer = new StreamWriter(zip.CreateEntry("word/document.xml").Open()))
                    writer.Write("<w:document xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main'><w:body><w:p><w:r><w:t>Dear </w:t></w:r>"
                        + "<w:fldSimple w:instr=' MERGEFIELD FirstName '/></w:p></w:body></w:document>");
                command.Parameters.AddWithValue("@WordDoc", docx.ToArray());
                // One command runs the schema script and every seed statement.
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void RtfLetterMergesTheRecordItsContactAgencyAndUser()
        {
            var helper = new MergeHelper();
            // Merging the orphan first on the same helper checks that an earlier merge does not
            // alter the next one's result.
            helper.GetRtfFromRecord(RtfTemplate, Orphan, "CUSRR", User);
            string rtf = helper.GetRtfFromRecord(RtfTemplate, Customer, "CUSRR", User);
            // Jane and Sam come from the contact row, Harbor from the agency and Dana from the
            // user; each whole field, including its "x", is replaced.
            Assert.Equal(@"{\rtf1\ansi\pard Jane Sam Harbor Dana\par}", rtf);
        }

        [Fact]
        public void WordLetterMergesTheDocxAndDeletesItsTemporaryFile()
        {
            string rtf = new MergeHelper().GetRtfFromRecord(WordTemplate, Customer, "CUSRR", User);
            // The stub turns the fldSimple into a MERGEFIELD and the text run into escaped text,
            // then ends the paragraph with \par, giving "Dear Jane\par".
            Assert.Contains(@"Dear Jane\par", rtf);
            // The test expects temporary .docx files under the executable's folder plus \temp\.
            // GetDirectoryName(temp + "x") strips the dummy name to give that folder, which must
            // exist or GetFiles throws.
            string temp = Path.GetDirectoryName(Application.ExecutablePath) + @"\temp\";
            Assert.DoesNotContain(Directory.GetFiles(Path.GetDirectoryName(temp + "x"), "*.docx"), file => file.StartsWith(temp));
        }

        [Fact]
        public void DatasetCodesAreFoundByCodeAndByTemplate()
        {
            Assert.Equal("CustomerReportView", Methods.GetDatasetCode("CUSRR").Name);
            // An unknown code gives null rather than throwing.
            Assert.Null(Methods.GetDatasetCode("NONE"));
            // The template lookup joins through MergeTemplateView.DatasetCode.
            Assert.Equal("CUSRR", Methods.GetDatasetCodeFromTemplate(WordTemplate).Code);
        }

        [Fact]
        public void DisplayFieldsFollowTheirFlagsAndCategory()
        {
            // Sorts and comma-joins the names, so duplicates stay visible: the seed has FirstName
            // twice.
            Func<IEnumerable<ReportDisplayField>, string> names = fields => string.Join(",", fields.Select(f => f.FieldName).OrderBy(n => n));
            Assert.Equal("FirstName,FirstName,LastName", names(Methods.GetDisplayFields("CUSRR", false, false)));
            // distinct collapses the two FirstName rows into one.
            Assert.Equal("FirstName,LastName", names(Methods.GetDisplayFields("CUSRR", true, false)));
            // displayInSearch keeps only the row flagged 1.
            Assert.Equal("FirstName", names(Methods.GetDisplayFields("CUSRR", false, true)));
            // A category gives its ResultCode's fields with duplicates included.
            Assert.Equal("FirstName,FirstName,LastName", names(Methods.GetReportDisplayFieldsFromCategory(Category)));
            // A null ResultCode and an unknown category UID both give an empty list, not null.
            Assert.Empty(Methods.GetReportDisplayFieldsFromCategory(EmptyCategory));
            Assert.Empty(Methods.GetReportDisplayFieldsFromCategory(G(99)));
        }

        [Fact]
        public void LayoutIsFoundByUID()
        {
            Assert.Equal(Layout, Methods.GetReportLayout(Layout).UID);
            // An unknown layout UID gives null.
            Assert.Null(Methods.GetReportLayout(G(99)));
        }

        [Fact]
        public void DataSourceSelectsByParameterAndSetsUpLetters()
        {
            var code = Methods.GetDatasetCode("CUSRR");
            var parameters = new List<ParameterItem>();
            // AddParameter appends the Customer Guid and returns its placeholder, here @Par0.
            string query = "SELECT * FROM CustomerReportView WHERE UID = " + Methods.AddParameter(parameters, 0, Customer);
            List<object> rows = Methods.ReturnDataSource(code, query, parameters, false);
            // With the letter flag false, contact fields are not merged, so FirstName stays null
            // even though this customer has a contact.
            Assert.Null(((CustomerReportView)rows.Single()).FirstName);

            // With the letter flags set and the user's UID, rows are set up as letters. UIDs are
            // compared as text, so ORDER BY puts Customer (00000003-...) before Orphan
            // (00000004-...).
            List<object> letters = Methods.ReturnDataSource(code, "SELECT * FROM CustomerReportView ORDER BY UID", new List<ParameterItem>(), true, true, User);
            var customer = (CustomerReportView)letters[0];
            var orphan = (CustomerReportView)letters[1];
            Assert.Equal(new[] { "Jane", "Sam", "Harbor", "Dana" }, new[] { customer.FirstName, customer.CustomerCSRName, customer.AgencyName, customer.UserName });
            // The orphan has no contact, so FirstName stays null, but it still gets the agency's
            // name.
            Assert.Equal(new[] { null, "Harbor" }, new[] { orphan.FirstName, orphan.AgencyName });
        }
    }
}
