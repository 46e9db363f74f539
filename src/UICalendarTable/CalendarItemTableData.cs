/*
 * A calendar row that stores a match, its two team names and the player's team id, and reads every
 * other value live from the match. hashID is the match id, which the calendar configurator uses to
 * find an existing row. competitionSprite looks up the icon through the CompetitionsIcon singleton
 * each time it is read. Disposal follows the standard pattern.
 */
using System;
using FootballManagement;

namespace UICalendarTable
{
	public class CalendarItemTableData : IDisposable
	{
		public string homeTeamName {get; private set;}
		public string awayTeamName {get; private set;}
		public Match mMatch {get; private set;}
		public TeamId playerTeamId {get; private set;}
		
		private bool mDisposed;
		/// <summary>
		/// This constructor leaves the match null, so every property read from the match throws
		/// until setAllDatas is called.
		/// </summary>
		public CalendarItemTableData() {
			this.mDisposed = false;
		}
		public CalendarItemTableData(Match nMatch, string nHomeTeamName, string nAwayTeamName, TeamId nPlayerTeamId){
			homeTeamName = nHomeTeamName;
			awayTeamName = nAwayTeamName;
			this.mMatch = nMatch;
			this.playerTeamId = nPlayerTeamId;
		}
		
		public int hashID {
			get { return this.mMatch.Id; }
		}
		public int year {
			get { return this.mMatch.matchData.calendarTime.year; }
		}
		public int week {
			get { return this.mMatch.matchData.calendarTime.week; }
		}
		
		public TeamId homeTeamID {
			get {return this.mMatch.matchData.homeTeamId; }
		}
		public TeamId awayTeamID {
			get {return this.mMatch.matchData.awayTeamId; }
		}
		public int homeTeamScore {
			get {return this.mMatch.matchData.goalsHomeTeam; }
		}
		public int awayTeamScore {
			get {return this.mMatch.matchData.goalsAwayTeam; }
		}
		public bool open {
			get {return this.mMatch.matchData.open; }
		}
		
		public TeamId winnerTeamId {
			get {return this.mMatch.matchData.WinnerId; }
		}
		public TeamId loserTeamId {
			get {return this.mMatch.matchData.LooserId; }
		}
		
		public string competitionSprite {
			get {return CompetitionsIcon.getInstance().competitionToSpriteName(this.mMatch.competition.Competition); }
		}
		
		~CalendarItemTableData() {
			Dispose(false);
		}
		
		public void Dispose() {
			Dispose (true);
			GC.SuppressFinalize (this);
		}
		
		/// <summary>
		/// Runs only once. From the finalizer (disposing false) only the flag is set; an explicit
		/// Dispose also drops the match and the names.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if(!this.mDisposed) {
				if(disposing) {
					this.mMatch = null;
					this.homeTeamName = null;
					this.awayTeamName = null;
				}
				
				this.mDisposed = true;
			}
		}
		
		public void setAllDatas(Match nMatch, string nHomeTeamName, string nAwayTeamName, TeamId nPlayerTeamId) {
			homeTeamName = nHomeTeamName;
			awayTeamName = nAwayTeamName;
			this.mMatch = nMatch;
			this.playerTeamId = nPlayerTeamId;
		}
		/// <summary>
		/// Copies references from the other row, so afterwards both rows share the same Match
		/// object.
		/// </summary>
		public void copyParams(CalendarItemTableData nDatas) {
			this.homeTeamName = nDatas.homeTeamName;
			this.awayTeamName = nDatas.awayTeamName;
			this.mMatch = nDatas.mMatch;
			this.playerTeamId = nDatas.playerTeamId;
		}
	}
}
