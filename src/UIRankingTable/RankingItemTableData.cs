/*
 * Holds one team's row in a ranking table: position, name, match counts, goals, score, and an
 * optional highlight color and flag. Values are set through a constructor, setAllDatas or
 * copyParams. Rows are matched by hashID, a hash of the team name that is refreshed whenever the
 * name is set. Dispose clears the name.
 */
using UnityEngine;
using System;

namespace UIRankingTable {
	public class RankingItemTableData : IDisposable {
		
		/// <summary>
		/// Equal team names give equal IDs, but different names can still collide, so
		/// EqualsCustomHashes matches hashes and not names.
		/// </summary>
		public int hashID{ get; private set; }
		
		public int position{ get; private set; }
		
		public string teamName{ get; private set; }
		
		public int caps{ get; private set; }
		
		public int matchesWon{ get; private set; }
		
		public int matchesLost{ get; private set; }
		
		public int goalsScored{ get; private set; }
		
		public int goalsTaken{ get; private set; }
		
		public int score{ get; private set; }
		
		public Color? highlightColor{ get; private set; }
		
		public bool highlighted;

		private bool disposed;
		
		/// <summary>
		/// Leaves every value at its default, including hashID 0 and a null name.
		/// </summary>
		public RankingItemTableData() {
			
			disposed = false;
		}
		
		public RankingItemTableData(int nPos, 
		                            string nTeamName, 
		                            int nCaps, 
		                            int nMatchesWon, 
		                            int nMatchesLost, 
		                            int nGoalsScored, 
		                            int nGoalsTaken, 
		                            int nScore, 
		                            bool nHighlighted, 
		                            Color? nHightlightColor) {
			
			position = nPos;
			teamName = nTeamName;
			caps = nCaps;
			matchesWon = nMatchesWon;
			matchesLost = nMatchesLost;
			goalsScored = nGoalsScored;
			goalsTaken = nGoalsTaken;
			score = nScore;
			highlightColor = nHightlightColor;
			// A null team name throws here, as it does in every method that hashes the name.
			hashID = teamName.GetHashCode();
			highlighted = nHighlighted;
			disposed = false;
		}

		public RankingItemTableData(int nPos, 
		                            string nTeamName, 
		                            int nCaps, 
		                            int nMatchesWon, 
		                            int nMatchesLost, 
		                            int nGoalsScored, 
		                            int nGoalsTaken, 
		                            int nScore, 
		                            Color? nHightlightColor) {
			
			position = nPos;
			teamName = nTeamName;
			caps = nCaps;
			matchesWon = nMatchesWon;
			matchesLost = nMatchesLost;
			goalsScored = nGoalsScored;
			goalsTaken = nGoalsTaken;
			score = nScore;
			highlightColor = nHightlightColor;
			hashID = teamName.GetHashCode();
			highlighted = false;
			disposed = false;
		}
		
		~RankingItemTableData(){
			
			Dispose(false);
		}
		
		public void Dispose() {
			
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Only an explicit Dispose clears the name. The finalizer path just marks the object
		/// disposed, and repeat calls do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			
			if (!disposed) {
				
				if (disposing) {
					
					teamName = null;
				}
				disposed = true;
			}
		}
		
		public void setAllDatas(int nPos, 
		                        string nTeamName, 
		                        int nCaps, 
		                        int nMatchesWon, 
		                        int nMatchesLost,
		                        int nGoalsScored,
		                        int nGoalsTaken,
		                        int nScore) {
			position = nPos;
			teamName = nTeamName;
			caps = nCaps;
			matchesWon = nMatchesWon;
			matchesLost = nMatchesLost;
			goalsScored = nGoalsScored;
			goalsTaken = nGoalsTaken;
			score = nScore;
			hashID = teamName.GetHashCode();
			// Neither this method nor copyParams changes highlightColor. This one always clears
			// the highlight flag, while copyParams copies it.
			highlighted = false;
		}
		
		public void copyParams(RankingItemTableData nDatas) {
			position = nDatas.position;
			teamName = nDatas.teamName;
			caps = nDatas.caps;
			matchesWon = nDatas.matchesWon;
			matchesLost = nDatas.matchesLost;
			goalsScored = nDatas.goalsScored;
			goalsTaken = nDatas.goalsTaken;
			score = nDatas.score;
			hashID = nDatas.teamName.GetHashCode();
			highlighted = nDatas.highlighted;
		}

		public static bool EqualsCustomHashes(RankingItemTableData itemThis, RankingItemTableData itemThat) {
			
			return itemThis.hashID == itemThat.hashID;
		}
	}
}
