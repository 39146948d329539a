using System;

namespace ReportEntities.Reports
{
    /// <summary>
    /// A category whose ResultCode names a dataset code; a null ResultCode gives no display fields.
    /// </summary>
    public class ReportCategory
    {
        public Guid UID { get; set; }
        public string ResultCode { get; set; }
    }
}
