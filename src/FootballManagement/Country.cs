/*
 * Gathers a country's clubs, national team and league competitions from the ManagementDataManager
 * singleton. InitReferences fills the club list and the national team, and has to run before
 * GetClubsInLeague, GetRandomClub or NationalTeam give useful results. TopLeague and LowestLeagues
 * rebuild the division table on every read, using the current calendar year. The division queries
 * do not use these cached lists; they ask the manager directly, with either the current calendar
 * year or the current competitions version.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace FootballManagement
{
    public class Country
    {
        CountryData data;
        Team nationalTeam;

        List<Team> clubs = new List<Team>();
        /// <summary>
        /// Outer index is the division number minus one. Each inner list holds the leagues of that
        /// division for the year used by InitLeagues.
        /// </summary>
        List<List<CompetitionData>> leagues = new List<List<CompetitionData>>();

        public Country(CountryData data)
        { this.data = data; }

        public CountryData Data { get { return data; } }

        public void InitReferences()
        {
            clubs.Clear();
            ManagementDataManager mdm = ManagementDataManager.GetInstance();

            // Replaces the list cleared above with the list the manager returns for this country.
            clubs = mdm.GetClubs(this);
            List<Team> nationalTeams = mdm.GetNationalTeams();
            // Linear scan where the first national team whose CountryId equals this country's
            // HashCode wins. If none matches, nationalTeam keeps the value it held before.
            for (int i = 0; i < nationalTeams.Count; ++i)
            {
                Team nationalTeam = nationalTeams[i];
                if (nationalTeam.Data.CountryId == this.Data.HashCode)
                {
                    this.nationalTeam = nationalTeam;
                    break;
                }
            }
        }

        void InitLeagues()
        {
            this.leagues.Clear();
            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            List<CompetitionData> countryLeagues = mdm.GetCompetitionsOfType(this, CompetitionType.League, mdm.selectedGame.CurrentCalendarTime.year);
            for (int i = 0; i < countryLeagues.Count; ++i)
            {
                CompetitionData league = countryLeagues[i];
                // Grows the outer list until index LeagueDivisionNumber - 1 exists. For example, a
                // first league in division 3 adds three lists, and divisions 1 and 2 stay empty
                // until their leagues arrive.
                while (this.leagues.Count < league.LeagueDivisionNumber)
                {
                    this.leagues.Add(new List<CompetitionData>());
                }
                this.leagues[league.LeagueDivisionNumber - 1].Add(league);
            }
        }

        public CompetitionData TopLeague
        {
            get
            {
                // Rebuilt on each read so the answer follows the current year. Returns the first
                // league in division 1, or null when there is none.
                this.InitLeagues();
                if (this.leagues.Count > 0 && this.leagues[0].Count > 0)
                {
                    return this.leagues[0][0];
                }
                return null;
            }
        }

        public List<CompetitionData> LowestLeagues 
        { 
            get 
            {
                // The last inner list always holds at least one league, because a list is only
                // created while placing a league of that division into it.
                this.InitLeagues();
                if (this.leagues.Count > 0)
                {
                    return this.leagues[this.leagues.Count - 1];
                }
                return null;
            }
        }

        public Team NationalTeam
        {
            get
            {
                // Asks DataScopeTracker to load the national teams of this country's
                // confederation. The returned field itself is only set by InitReferences.
                DataScopeTracker.Instance.LoadNationalTeamsInConfederation(this.data.Confederation);
                return this.nationalTeam;
            }
        }

        public List<Team> GetClubsInLeague(CompetitionData league, int year)
        {
            List<Team> byLeagueAndYear = new List<Team>();
            for (int i = 0; i < clubs.Count; ++i)
            {
                Team club = clubs[i];
                if (club.Data.Schedule)
                {
                    // A club counts only if its Schedule flag is set and its league history
                    // reaches the requested year. Year is a 1-based position in that history, so
                    // year 3 needs three entries and compares the third.
                    if ((club.Data.NumLeagueIdsYears >= year) && (club.Data.GetLeagueIdInYear(year).leagueId == league.HashCode))
                    {
                        byLeagueAndYear.Add(club);
                    }
                }
            }
            return byLeagueAndYear;
        }

        public Team GetRandomClub()
        {
            // The integer Random.Range excludes its upper bound, so the index falls in 0..Count-1.
            // With no clubs, Range returns 0 and the indexer throws.
            int index = UnityEngine.Random.Range(0, clubs.Count);
            return clubs[index];
        }

        public List<Team> GetClubsInCountryDivisionNumberCurrentYear(int divisionNumber)
        {
            List<Team> the_clubs = new List<Team>();
            // Divisions are matched on Level here, while InitLeagues groups by
            // LeagueDivisionNumber.
            List<CompetitionData> leagues = GetLeaguesInDivision(divisionNumber);

            int currentYear = ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime.year;
            for (int i = 0; i < leagues.Count; ++i)
            {
                CompetitionData league = leagues[i];

                // Club lists come from the manager for the current year, not from this country's
                // cached clubs.
                List<Team> some_clubs = ManagementDataManager.GetInstance().GetClubsInLeague(league.HashCode, currentYear);
                the_clubs.AddRange(some_clubs);
            }

            return the_clubs;
        }

        /// <summary>
        /// Returns true if this is the country of the main player so it will be part of the streets leagues
        /// </summary>
        public bool HasStreetLeagues()
        {
            Player player = ManagementDataManager.GetInstance().MainPlayer;
            // Compares by reference, so only this exact Country instance matches.
            return player != null && player.Country == this;
        }

        public List<CompetitionData> GetLeaguesInDivision(int divisionNumber)
        {
            List<CompetitionData> leagues = new List<CompetitionData>();

            // League lookup is keyed by the current competitions version rather than the calendar
            // year.
            int csv_version = ManagementDataManager.GetInstance().selectedGame.CurrentYearCompetitionsVersion;
            List<CompetitionData> allLeagues = ManagementDataManager.GetInstance().GetLeaguesInCountry(this.Data.HashCode, CompetitionType.League, csv_version);
            for (int i = 0; i < allLeagues.Count; ++i)
            {
                CompetitionData league = allLeagues[i];
                if (league.Level == divisionNumber)
                {
                    leagues.Add(league);
                }
            }

            return leagues;
        }
    }
}
