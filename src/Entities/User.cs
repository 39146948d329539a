/*
 * A user's UID and Name; letters copy the Name into UserName.
 */
using System;

namespace Entities
{
    public class User
    {
        public Guid UID { get; set; }
        public string Name { get; set; }
    }
}
