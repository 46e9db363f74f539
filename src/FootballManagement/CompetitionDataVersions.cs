/*
 * Keeps every version of one competition's definition sorted by Version and picks the one that
 * applies to a season. Year-based lookups ask the selected game, through the ManagementDataManager
 * singleton, which competitions version holds in a year, then take the newest definition not above
 * it. The final-year lookup also checks that the definition chosen for the edition's first year is
 * the same one, since an edition can begin years before it ends.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using FootballManagement;

namespace FootballManagement {
    public class CompetitionDataVersions {

        /// <summary>
        /// Sorted ascending by Version. The first, latest and lookup members throw while the list
        /// is empty.
        /// </summary>
        List<CompetitionData> competitions = new List<CompetitionData>();

        public CompetitionDataVersions() {

        }
        public CompetitionData FirstVersion {
            get {
                return competitions[0];
            }
        }
        public CompetitionData LatestVersion {
            get {
                return competitions[competitions.Count - 1];
            }
        }

        public List<CompetitionData> GetAllCompetitions() {
            return new List<CompetitionData>(competitions);
        }



        /// <summary>
        /// Inserts before the first entry with a higher version, keeping the order. An equal
        /// version goes after existing ones, so lookups, which scan from the end, return the one
        /// added last.
        /// </summary>
        public void AddCompetitionVersion(CompetitionData competition) {

            for (int i = 0; i < competitions.Count; i++) {

                if (competitions[i].Version > competition.Version) {
                    competitions.Insert(i, competition);
                    return;
                }
            }

            competitions.Add(competition);
        }

        /// <summary>
        /// Newest definition with Version at or below version; when every definition is newer, the
        /// oldest is returned instead. E.g. versions 1, 3, 5 with request 4 give 3, and request 0
        /// gives 1.
        /// </summary>
        public CompetitionData GetCompetitionVersionByNumber(int version) {

            for (int i = competitions.Count - 1; i >= 0; i--) {
                if (competitions[i].Version <= version) {
                    return competitions[i];
                }
            }
            return competitions[0];
        }

        CompetitionData GetCompetitionVersion(int version) {

            for (int i = competitions.Count - 1; i >= 0; i--) {

                if (competitions[i].Version <= version) {
                    return competitions[i];
                }
            }

            return competitions[0];
        }

        public CompetitionData GetCompetitionVersionForInitialYear(int initialYear) {

            int seasonVersion = ManagementDataManager.GetInstance().selectedGame.CompetitionsVersionInYear(initialYear);
            return this.GetCompetitionVersion(seasonVersion);
        }

        /// <summary>
        /// Tries definitions oldest first. Each one not newer than the season's version steps back
        /// by the lesser of its earliest phase offset and dependencies offset, e.g. finalYear 10
        /// with offsets -1 and 0 gives year 9. It is accepted only if year 9's version resolves to
        /// this same definition; with no match the oldest is returned.
        /// </summary>
        public CompetitionData GetCompetitionVersionForFinalYear(int finalYear) {

            int seasonVersion = ManagementDataManager.GetInstance().selectedGame.CompetitionsVersionInYear(finalYear);

            for (int i = 0; i < competitions.Count; i++) {

                CompetitionData cData = competitions[i];

                if (cData.Version <= seasonVersion) {
                    int firstCompYear = Mathf.Min(cData.EarliestPhasesYearOffset, cData.DependenciesOffset);
                    int initialYear = finalYear + firstCompYear;
                    int initialYearVersion = ManagementDataManager.GetInstance().selectedGame.CompetitionsVersionInYear(initialYear);
                    int competitionVersion = this.GetCompetitionVersion(initialYearVersion).Version;

                    if (competitionVersion == cData.Version) {
                        return cData;
                    }
                }
            }

            return competitions[0];

        }

        public int VersionByFinalYear(int finalYear) {
            return GetCompetitionVersionForFinalYear(finalYear).Version;
        }


        public int VersionByInitialYear(int initialYear) {
            int seasonVersion = ManagementDataManager.GetInstance().selectedGame.CompetitionsVersionInYear(initialYear);
            return this.GetCompetitionVersion(seasonVersion).Version;
        }
    }
}
