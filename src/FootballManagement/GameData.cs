using System.Collections.Generic;
using FootballManagement;
using UnityEngine;


namespace FootballManagement
{
	/// <summary>
	/// Datos del juego que se persisten y la info del save para el cliente. 
	/// </summary>
	public class GameData: IItemHash
	{
		/// <summary>
		/// Save-level state. saveNum is both the ID (as text) and the HashCode.
		/// </summary>
		public struct GameDataInfo
		{
			public int saveNum;
			
			/// <summary> Main Time. </summary>
			public WeekOfYear currentCalendarTime;

			/// <summary> Cada año la temporada puede cambiar, este array indica que versión de temporada se ha 
			/// usado en cada temporada. </summary>
			public List<int> competitionsVersionsInYears;

			public int mainPlayerLeagueId;
			public int dbVersion;
		}
		
		GameDataInfo info;
	
	
		public GameData(GameDataInfo init)
		{
			info = init;
		}

		public override string ID
		{
			get { return info.saveNum.ToString(); }
		}

		/// <summary>
		/// Setting HashCode changes saveNum, and therefore also changes ID.
		/// </summary>
		public override int HashCode
		{
			get { return info.saveNum; }			
			set { info.saveNum = value; }
		}

		#region Public API
		
		/// <summary> Obtengo el tiempo actual del calendario del juego. </summary>
		public WeekOfYear CurrentCalendarTime
		{
			get { return info.currentCalendarTime; }
		}

		public List<int> CompetitionsVersionsInYears
		{
			get{ return new List<int>(info.competitionsVersionsInYears); }
		}

		/// <summary> Id de la liga en mi que juega mi club. </summary>
		public int MainPlayerLeagueId
		{
			get { return info.mainPlayerLeagueId; }
		}
		
		public int DbVersion
		{
			get{ return info.dbVersion; }
			// Only marks the save dirty when the value really changes.
			set{ if (info.dbVersion != value)
				{ info.dbVersion = value;
					dirty = true;
				}
			}
		}

		public int CurrentYearCompetitionsVersion
		{
			// Uses the calendar year directly as the index into the per-year version list.
			get { return CompetitionsVersionInYear(info.currentCalendarTime.year); }
		}
		
		/// <summary> Me indica si hay ligas o clubes interesados en el jugador principal. </summary>
		public bool InEndYearContractsOffersWeeks
		{
			// Despite the name, this returns whether the main player has interested leagues or
			// clubs. It does not check the calendar.
			get{ return ManagementDataManager.GetInstance().MainPlayer.HasInterestedLeaguesOrClubs(); }
		}

		/// <summary> Obtiene la versión de competición de un año.
		/// Si me están pidiendo uno posterior al actual devuelvo la última versión. </summary>
		public int CompetitionsVersionInYear(int year)
		{
			// A year beyond the stored list gets the last stored version. This check runs before
			// the future-year check; an empty list gets the latest version.
			if (info.competitionsVersionsInYears.Count < year) return info.competitionsVersionsInYears.Count > 0 ? info.competitionsVersionsInYears[info.competitionsVersionsInYears.Count-1] : ManagementDataManager.GetInstance().GetLatestCompetitionsVersion();
			if (year > CurrentCalendarTime.year)
			{
				return ManagementDataManager.GetInstance().GetLatestCompetitionsVersion();
			}
			// Years 0 and below read the first entry. Example: year 3 reads index 2.
			return info.competitionsVersionsInYears[Mathf.Max(0,year-1)];
		}

		/// <summary>
		/// Appends in order; the year argument is not used. Calls must come one year at a time, in
		/// order, so that index year-1 lines up.
		/// </summary>
		public void AddCompetitionsVersionInYear( int year, int version)
		{
			dirty = true;
			info.competitionsVersionsInYears.Add( version );
		}


		public void ApplyData(WeekOfYear calendarTime)
		{
			dirty = true;
			
			info.currentCalendarTime = calendarTime;
		}
		#endregion
	}
}
