namespace ReportEntities.Reports
{
    /// <summary>
    /// One display field name; the tests' data repeats a name across rows.
    /// </summary>
    public class ReportDisplayField
    {
        public string FieldName { get; set; }
    }
}
