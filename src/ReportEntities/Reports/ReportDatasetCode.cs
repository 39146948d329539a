/*
 * Code aliases the view Name in GenerateSQL, and the not-null clause filters on Keyfield.
 */
namespace ReportEntities.Reports
{
    public class ReportDatasetCode
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Keyfield { get; set; }
        public string AlternativeName { get; set; }
    }
}
