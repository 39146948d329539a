/*
 * A letter row that exposes its agency's UID and accepts user and agency details.
 */
using System;
using Entities;

namespace ReportEntities
{
    public interface ILetter
    {
        Guid AgencyUID { get; }
        void SetUpLetterInfo(User user, AgenciesView agency);
    }
}
