/*
 * Unit tests of the SQL-building helpers in MergeHelper and Methods; none of them touches a
 * database. They cover the SELECT built from a dataset code and WHERE text, quoted Guid lists,
 * numbered parameters, and AND/OR joining.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ReportEntities.Reports;
using ReportsShared;
using Xunit;

namespace Tests
{
    public class SqlTests
    {
        [Fact]
        public void GenerateSQLAddsTheKeyfieldClauseExceptForAgcrr()
        {
            var customers = new ReportDatasetCode { Code = "CUSRR", Name = "CustomerReportView", Keyfield = "UID" };
            // The dataset Code aliases the view and qualifies Keyfield in the not-null clause,
            // which joins existing WHERE text with AND.
            Assert.Equal("SELECT DISTINCT CUSRR.* FROM CustomerReportView CUSRR WHERE UID in ('a') AND (CUSRR.UID is not null)",
                MergeHelper.GenerateSQL(customers, "WHERE UID in ('a')"));
            // With empty WHERE text, the not-null clause comes with its own WHERE.
            Assert.Equal("SELECT DISTINCT CUSRR.* FROM CustomerReportView CUSRR WHERE (CUSRR.UID is not null)",
                MergeHelper.GenerateSQL(customers, string.Empty));
            var agencies = new ReportDatasetCode { Code = "AGCRR", Name = "AgencyReportView", Keyfield = "UID" };
            // AGCRR gets no Keyfield clause at all.
            Assert.Equal("SELECT DISTINCT AGCRR.* FROM AgencyReportView AGCRR WHERE UID in ('a')",
                MergeHelper.GenerateSQL(agencies, "WHERE UID in ('a')"));
        }

        [Fact]
        public void GuidListsAreQuotedAndSeparatedInBothClasses()
        {
            Guid a = new Guid(1, 0, 0, new byte[8]), b = new Guid(2, 0, 0, new byte[8]);
            // Both classes' BuildGuidStringForLetters must agree, so every case runs against each
            // of them.
            foreach (Func<List<Guid>, string> build in new Func<List<Guid>, string>[] { Methods.BuildGuidStringForLetters, new MergeHelper().BuildGuidStringForLetters })
            {
                // An empty list gives an empty string, not "()".
                Assert.Equal(string.Empty, build(new List<Guid>()));
                Assert.Equal("('" + a + "')", build(new List<Guid> { a }));
                // Duplicates are kept in their order, each quoted and joined by a comma and space.
                Assert.Equal("('" + a + "', '" + b + "', '" + a + "')", build(new List<Guid> { a, b, a }));
            }
        }

        [Fact]
        public void ParametersAreNumberedAfterTheListAndConjunctionsJoinOnlyAfterText()
        {
            var parameters = new List<ParameterItem>();
            Assert.Equal("@Par0", Methods.AddParameter(parameters, 0, "x"));
            // The number is the index argument plus the list's count before adding: 2 + 1 = 3.
            Assert.Equal("@Par3", Methods.AddParameter(parameters, 2, 7));
            Assert.Equal(new object[] { "Par0", "x", "Par3", 7 }, new[] { parameters[0].Name, parameters[0].Value, parameters[1].Name, parameters[1].Value });

            var builder = new StringBuilder();
            // On an empty builder, nothing is added, so the first condition needs no leading AND.
            Methods.AppendSqlConjunction(builder);
            Assert.Equal(string.Empty, builder.ToString());
            builder.Append("a = 1");
            Methods.AppendSqlConjunction(builder);
            Methods.AppendSqlConjunction(builder, true);
            // On non-empty text, AND is the default and true gives OR, each padded with spaces.
            // The second call already sees "a = 1 AND ", hence the double space.
            Assert.Equal("a = 1 AND  OR ", builder.ToString());
        }
    }
}
