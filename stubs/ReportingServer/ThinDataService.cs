// Stand-in for the back-end server ThinDataService, which can't be had here: agencies and users from the
// SQLite database that the app setting ReportingDatabase names (schema: reporting.sql).
using System.Collections.Generic;
using Entities;

namespace ReportingServer
{
    public class ThinDataService
    {
        // The callers never say what the flag selects, so it selects nothing here.
        public List<AgenciesView> GetAgenciesViews(bool flag)
        {
            return ReportingService.Query<AgenciesView>("SELECT * FROM AgenciesView");
        }

        public List<User> GetUsersList()
        {
            return ReportingService.Query<User>("SELECT * FROM Users");
        }
    }
}
