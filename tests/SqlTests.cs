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
            Assert.Equal("SELECT DISTINCT CUSRR.* FROM CustomerReportView CUSRR WHERE UID in ('a') AND (CUSRR.UID is not null)",
                MergeHelper.GenerateSQL(customers, "WHERE UID in ('a')"));
            Assert.Equal("SELECT DISTINCT CUSRR.* FROM CustomerReportView CUSRR WHERE (CUSRR.UID is not null)",
                MergeHelper.GenerateSQL(customers, string.Empty));
            var agencies = new ReportDatasetCode { Code = "AGCRR", Name = "AgencyReportView", Keyfield = "UID" };
            Assert.Equal("SELECT DISTINCT AGCRR.* FROM AgencyReportView AGCRR WHERE UID in ('a')",
                MergeHelper.GenerateSQL(agencies, "WHERE UID in ('a')"));
        }
    }
}
