using System;
using System.Collections.Generic;

namespace ReportEntities.Reports
{
    /// <summary>
    /// Pairs a field name with a list of Guids.
    /// </summary>
    public class ReportExtraFilter
    {
        public string Field { get; set; }
        public List<Guid> UidList { get; set; }
    }
}
