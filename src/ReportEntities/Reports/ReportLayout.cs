using System;

namespace ReportEntities.Reports
{
    /// <summary>
    /// A report layout, identified only by its UID.
    /// </summary>
    public class ReportLayout
    {
        public Guid UID { get; set; }
    }
}
