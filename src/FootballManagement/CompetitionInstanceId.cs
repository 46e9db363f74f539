/*
 * Identifies a competition instance by its competition id and year. Two ids are equal only when
 * both fields match. The hash is their sum, so equal ids hash alike, while different pairs such as
 * (1,2020) and (2,2019) can share a hash.
 */
using System;
using FootballManagement;

namespace FootballManagement
{
    public struct CompetitionInstanceId
    {
        public int competitionId;
        public int year;

        public CompetitionInstanceId(int competitionId, int year)
        {
            this.competitionId = competitionId;
            this.year = year;
        }

        /// <summary>
        /// Boxed values of any other type, and null, give false. Otherwise the call is passed to
        /// the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CompetitionInstanceId)
            {
                CompetitionInstanceId id = (CompetitionInstanceId)obj;
                return Equals(id);
            }
            return false;
        }

        public bool Equals(CompetitionInstanceId id)
        {
            return competitionId.Equals(id.competitionId) && year.Equals(id.year);
        }

        public override int GetHashCode()
        {
            return competitionId + year;
        }
    }
}
