/*
 * An agency's UID and Name; letters copy the Name into AgencyName.
 */
using System;

namespace Entities
{
    public class AgenciesView
    {
        public Guid UID { get; set; }
        public string Name { get; set; }
    }
}
