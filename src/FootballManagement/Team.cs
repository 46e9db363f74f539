/*
 * Wraps a team's data record, relays its change events to listeners on this object, and derives
 * values from it and from the global management data: prestige, capped skills, agent level, league
 * ids, instances and rankings. A team built from only an id starts with placeholder data. Most
 * getters call LoadTeamData, which asks the scope tracker to load that country's teams.
 * AttachTeamToTrueData later swaps in the real record, moves the event subscriptions and raises
 * OnLoadedData. Registered competition instances report completion here, which raises completion
 * and win events, while match results drive a losing streak.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using CompetitionInstanceMap =
System.Collections.Generic.Dictionary<
	int,
	FootballManagement.CompetitionInstanceData>;

namespace FootballManagement
{
	public class Team : Contractor
	{
		public enum TeamChangeType
		{
			Skills = 1,
		}

		public enum ChangeLeagueType
		{
			Promoted = 1,
			Relegated = 2,
		}


		/// <summary>
		/// Source of nearly all values here; its events are forwarded while this object is
		/// subscribed to it.
		/// </summary>
		private TeamData data;
		private Country country;
		/// <summary>
		/// False while data is a placeholder built from an id; set to true once real data is
		/// attached.
		/// </summary>
		private bool dataHaveBeenLoaded = false;
		private List<Player> players = new List<Player>();
		/// <summary>
		/// The league instance whose completion event was subscribed, kept so the same instance is
		/// unsubscribed even if the current league changes.
		/// </summary>
		private CompetitionInstanceData leagueInstance;
		private int numConsecutiveLosses;
		/// <summary>
		/// Stored for callers only; nothing in this class reads it.
		/// </summary>
		private int tempModifiedTotSkill = 1;
		/// <summary>
		/// Temporary per-line bonuses added on top of the capped skills; raised by the Grant
		/// methods and zeroed by ClearSkillsBonus.
		/// </summary>
		private TeamSkills tempSkillsMods = new TeamSkills();

		/// <summary>
		/// Instances registered for completion events; each is held and subscribed once and dropped
		/// when it completes.
		/// </summary>
		private List<CompetitionInstanceData> competitionsInstances = new List<CompetitionInstanceData>();

		public event Action<int, int> OnAttackSkillUpdate;
		public event Action<int, int> OnDefenseSkillUpdate;
		public event Action<int, int> OnMidfieldSkillUpdate;
		public event Action<TeamData.TeamSkill> OnSkillUpdate;
		public event Action<TeamChangeType> OnUpdate;
		public event Action<Team> OnLoadedData;
		public event Action<TeamData.ChangeLeagueType, int, int> OnChangeLeague;
		public event Action<TeamId, int> OnWonCompetition;
		public event Action<TeamId, int> OnCompletedCompetition;

		public Team(TeamData data)
		{
			dataHaveBeenLoaded = true;
			this.data = data;
			SubscribeTeamDataEvents();
		}
		
		/// <summary>
		/// Placeholder team: only the id is known until AttachTeamToTrueData supplies the loaded
		/// record.
		/// </summary>
		public Team(TeamId id)
		{
			dataHaveBeenLoaded = false;
			TeamData data = new TeamData(id);
			this.data = data;
			SubscribeTeamDataEvents();
		}

		public TeamData Data { get { return data; } }
		public bool DataHaveBeenLoaded { get { return dataHaveBeenLoaded; } }
		public Country Country { get { return country; } }
		/// <summary>
		/// Returns a copy, so callers cannot add or remove players from the roster.
		/// </summary>
		public List<Player> Players { get { LoadTeamData(); return new List<Player>(players); } }
		public List<Player> HumanPlayers
		{
			get
			{
				LoadTeamData();
				List<Player> list = new List<Player>();
				for(int i = 0; i < players.Count; i++)
				{
					Player player = players[i];
					// Both Main and RemoteHuman count as human.
					if(player.Data.Type == PlayerType.Main || player.Data.Type == PlayerType.RemoteHuman)
					{
						list.Add(player);
					}
				}
				return list;
			}
		}
		public List<Player> CpuPlayers
		{
			get
			{
				LoadTeamData();
				List<Player> list = new List<Player>();
				for(int i = 0; i < players.Count; i++)
				{
					Player player = players[i];
					if(player.Data.Type == PlayerType.CPU)
					{
						list.Add(player);
					}
				}
				return list;
			}
		}
		public int NumForeignerPlayers
		{
			get
			{
				int numForeigners = 0;
				for(int i = 0; i < players.Count; i++)
				{
					Player player = players[i];
					// A player is foreign when his country's hash differs from the team's country
					// id.
					if(player.Country.Data.HashCode != data.CountryId)
					{
						numForeigners += 1;
					}
				}
				return numForeigners;
			}
		}

		public int BasePrestige { get { LoadTeamData(); return data.Prestige; } }
		public int Prestige
		{ get
			{
				LoadTeamData();
				// Clubs add their league's prestige to their own base prestige.
				if(data.Type == TeamType.Club || data.Type == TeamType.FeederClub)
				{
					ManagementDataManager manager = ManagementDataManager.GetInstance();
					int year;
					// In week 1 the previous year's league is used, never going below year 1.
					if(manager.selectedGame.CurrentCalendarTime.week == 1)
					{
						year = Mathf.Max(manager.selectedGame.CurrentCalendarTime.year - 1, 1);
					}
					else
					{
						year = manager.selectedGame.CurrentCalendarTime.year;
					}
					int competitionHash = data.GetLeagueIdInYear(year).leagueId;
					int competitionPrestige;
					if(competitionHash == 0)
					{
						// With no league that year the base prestige is added twice: base 30 in a
						// league of prestige 40 gives 70, and with no league it gives 60.
						competitionPrestige = BasePrestige;
					}
					else
					{
						CompetitionData competData = manager.GetCompetitionByIdLatestVersion(competitionHash);
						competitionPrestige = competData.Prestige;
					}
					return BasePrestige + competitionPrestige;
				}
				else if(data.Type == TeamType.National)
				{
					ManagementDataManager manager = ManagementDataManager.GetInstance();
					int latestCompetitionsVersion = manager.GetLatestCompetitionsVersion();
					// National teams use the top-division league of the main player's country,
					// falling back to the Italy country's top league when that country has none.
					List<CompetitionData> leagues = manager.GetLeaguesByCountryDivisionNumber(
						manager.MainPlayer.Country, 1, CompetitionType.League, latestCompetitionsVersion);
					if(leagues.Count == 0)
					{
						Country defaultCountry = manager.GetCountryById(StaticConf.Management.CountryId.Italy);
						leagues = manager.GetLeaguesByCountryDivisionNumber(defaultCountry, 1, CompetitionType.League, latestCompetitionsVersion);
					}
					int prestige = leagues[0].Prestige;
					// Adds a tenth of that league's prestige, truncated, and never returns below
					// 1: base 20 with league prestige 45 gives 20 + 4 = 24.
					return Mathf.Max(1, BasePrestige + (int)(prestige * 0.1f));
				}
				else
				{
					return BasePrestige;
				}
			}
		}
		public int TempModifiedTotSkill { get { return tempModifiedTotSkill; } set { tempModifiedTotSkill = value; } }
		public int NumConsecutiveLosses { get { return numConsecutiveLosses; } }

		/// <summary>
		/// Each club skill is capped by division: 20 in division 1 and any other division, 16 in
		/// division 2, 13 in division 3. Non-clubs are not capped. A club with no current league
		/// gets 20 too.
		/// </summary>
		public TeamSkills SkillsModifiedByLeague { get
		{
			TeamSkills final = new TeamSkills();
			if(Data.MacroType == TeamMacroType.Club)
			{
				int limit;
				CompetitionData leag = CurrentLeague;
				switch(leag == null ? 1 : leag.LeagueDivisionNumber)
				{
				case 2:
					{
						limit = 16;
					} break;
				case 3:
					{
						limit = 13;
					}
				break;
				default:
					{
						limit = 20;
					} break;
				}
				final.attack = Mathf.Min(Data.Skills.attack, limit);
				final.defense = Mathf.Min(Data.Skills.defense, limit);
				final.midfield = Mathf.Min(Data.Skills.midfield, limit);
				return final;
			}
			else
			{
				return Data.Skills;
			}
		}}
		public TeamSkills SkillsModifiedByLeagueAndTempMods { get
		{
			// The cap applies before the bonuses, so the sum can exceed it: attack 18 in division
			// 2 becomes 16, and a bonus of 3 then gives 19.
			return SkillsModifiedByLeague + tempSkillsMods;
		}}

		public int AgentNecessaryLevel
		{ get
		{
			// The level follows current league prestige. No league or below 5 gives 0, 5 to 9
			// gives 1, 10 to 31 gives 2, 32 to 39 gives 3, 40 to 44 gives 4, and 45 or more splits
			// the league's clubs into levels 5 and 6.
			CompetitionData leag = CurrentLeague;
			if(leag == null)
			{
				return 0;
			}
			if(leag.Prestige >= 45)
			{
				ManagementDataManager manager = ManagementDataManager.GetInstance();
				List<Team> clubs = manager.GetClubsInLeague(leag.HashCode, manager.selectedGame.CurrentCalendarTime.year);
				// Ascending sort, so the last club has the highest prestige and the first has the
				// lowest.
				clubs.Sort((Team t1, Team t2) => t1.Prestige.CompareTo(t2.Prestige));
				int firstClubPrestige = clubs[clubs.Count - 1].Prestige;
				int lastClubPrestige = clubs[0].Prestige;
				int prestigeDif = firstClubPrestige - lastClubPrestige;
				List<Team> level5Clubs;
				List<Team> level6Clubs;
				if(prestigeDif > 1)
				{
					// Clubs in the top quarter of the prestige range get level 6. With prestiges
					// 40, 55, 72 and 80 the range is 40 and the limit is 70. Walking from the top,
					// 55 is the first club below the limit, so 72 and 80 are level 6 and 40 and 55
					// are level 5.
					int prestigeLimit = firstClubPrestige - (prestigeDif / 4);
					int level6Start = 1;
					// Walks down from the top. The first club below the limit marks where level 6
					// begins. Index 0 (the lowest club, always below the limit here) is never
					// tested and stays in level 5, the only one when no other club is below it.
					for(int i = clubs.Count - 1; i > 0; i--)
					{
						if(clubs[i].Prestige < prestigeLimit)
						{
							level6Start = i + 1;
							break;
						}
					}
					level6Clubs = clubs.GetRange(level6Start, clubs.Count - level6Start);
					level5Clubs = clubs.GetRange(0, level6Start);
				}
				else
				{
					// When top and bottom differ by at most 1, every club is level 6.
					level5Clubs = new List<Team>();
					level6Clubs = clubs;
				}
				// Contains relies on the overridden Equals; a team not found among the clubs gets
				// 6.
				if(level5Clubs.Contains(this))
				{
					return 5;
				}
				else
				{
					return 6;
				}
			}
			else if(leag.Prestige >= 40)
      {
        return 4;
      }
      else if(leag.Prestige >= 32)
      {
        return 3;
      }
      else if(leag.Prestige >= 10)
      {
          return 2;
      }
      else if(leag.Prestige >= 5)
      {
        return 1;
      }
      else
      {
        return 0;
      }
		}}

		public void AttachTeamToTrueData(TeamData trueData)
		{
			// Unsubscribes from the placeholder first so its events no longer reach this team,
			// then subscribes to the real record.
			UnsubscribeTeamDataEvents();
			data = trueData;
			dataHaveBeenLoaded = true;
			SubscribeTeamDataEvents();
			// Country is resolved before OnLoadedData fires, so listeners can read it.
			InitReferences();
			// Copying the delegate to a local avoids a null call if the last handler is removed
			// between the check and the invocation.
			var handler = OnLoadedData;
			if(handler != null)
			{
				handler(this);
			}
		}

		~Team()
		{
			UnsubscribeTeamDataEvents();
		}

		private void SubscribeTeamDataEvents()
		{
			data.OnUpdate += HandleDataOnUpdate;
			data.OnSkillUpdate += HandleDataOnSkillUpdate;
			data.OnAttackSkillUpdate += HandleDataOnAttackUpdate;
			data.OnDefenseSkillUpdate += HandleDataOnDefenseUpdate;
			data.OnMidfieldSkillUpdate += HandleDataOnMidfieldUpdate;
			data.OnChangeLeague += HandleOnChangeLeague;
		}

		private void UnsubscribeTeamDataEvents()
		{
			data.OnUpdate -= HandleDataOnUpdate;
			data.OnSkillUpdate -= HandleDataOnSkillUpdate;
			data.OnAttackSkillUpdate -= HandleDataOnAttackUpdate;
			data.OnDefenseSkillUpdate -= HandleDataOnDefenseUpdate;
			data.OnMidfieldSkillUpdate -= HandleDataOnMidfieldUpdate;
			data.OnChangeLeague -= HandleOnChangeLeague;
		}

		/**
		* Usarlo para avisar a todos los equipos que participan en una CompetitionInstance de
		* acontecimientos pertinentes a la competición.
		* */
		public void RegisterCompetitionInstance(CompetitionInstanceData competInst)
		{
			// Contains keeps an instance from being added, and its handler attached, twice.
			if(!competitionsInstances.Contains(competInst))
			{
				competitionsInstances.Add(competInst);
				SubscribeCompetitionEvents(competInst);
			}
		}

		private void SubscribeCompetitionEvents(CompetitionInstanceData competInst)
		{
			competInst.OnCompleted += HandleOnCompletedCompetition;
		}

		private void UnsubscribeCompetitionEvents(CompetitionInstanceData competInst)
		{
			competInst.OnCompleted -= HandleOnCompletedCompetition;
		}

		private void SubscribeLeagueEvents()
		{
			// Remembers which instance was subscribed, so UnsubscribeLeagueEvents detaches from
			// that same one.
			leagueInstance = CurrentLeagueInstance;
			if(leagueInstance != null)
			{
				leagueInstance.OnCompleted += HandleOnCompletedCompetition;
			}
		}

		private void UnsubscribeLeagueEvents()
		{
			if(leagueInstance != null)
			{
				leagueInstance.OnCompleted -= HandleOnCompletedCompetition;
			}
		}
		

		/// <summary>
		/// Completion can come from registered instances or from the league instance. Only
		/// registered ones are removed and unsubscribed here, and only they can raise
		/// OnWonCompetition. OnCompletedCompetition is raised for every id, and before the win
		/// check.
		/// </summary>
		private void HandleOnCompletedCompetition(int competitionId)
		{
			CompetitionInstanceData competInst = null;
			int pos = 0;
			for(; pos < competitionsInstances.Count; pos++)
			{
				if(competitionsInstances[pos].HashCode == competitionId)
				{
					competInst = competitionsInstances[pos];
					break;
				}
			}
			if(competInst != null)
			{
				UnsubscribeCompetitionEvents(competInst);
				competitionsInstances.RemoveAt(pos);
			}

			var oCompletedCompetition = OnCompletedCompetition;
			if(oCompletedCompetition != null)
			{
				oCompletedCompetition(data.CompleteId, competitionId);
			}

			if(competInst != null)
			{
				// A win means this team heads the instance's ranking, compared by data hash code.
				if(competInst.Ranking[0].teamId == data.HashCode)
				{
					var oWonCompetition = OnWonCompetition;
					if(oWonCompetition != null)
					{
						oWonCompetition(data.CompleteId, competitionId);
					}
				}
			}
		}

		private void HandleOnChangeLeague(TeamData.ChangeLeagueType changeType,
			int oldLeagueId, int newLeagueId)
		{
			var handler = OnChangeLeague;
			if(handler != null)
			{
				handler(changeType, oldLeagueId, newLeagueId);
			}
		}
		
		private void HandleDataOnUpdate(TeamData.TeamDataChangeType dataChangeType)
		{
			// Maps by numeric value, so each forwarded TeamDataChangeType needs a matching
			// TeamChangeType value; Skills is 1.
			TeamChangeType changeType = (TeamChangeType)dataChangeType;
			var oUpdate = OnUpdate;
			if(oUpdate != null)
			{
				oUpdate(changeType);
			}
		}

		private void HandleDataOnSkillUpdate(TeamData.TeamSkill updatedSkill)
		{
			var oSkillUpdate = OnSkillUpdate;
			if(oSkillUpdate != null)
			{
				oSkillUpdate(updatedSkill);
			}
		}

		private void HandleDataOnAttackUpdate(int oldValue, int newValue)
		{
			var oAttackSkillUpdate = OnAttackSkillUpdate;
			if(oAttackSkillUpdate != null)
			{
				oAttackSkillUpdate(oldValue, newValue);
			}
		}

		private void HandleDataOnDefenseUpdate(int oldValue, int newValue)
		{
			var oDefenseSkillUpdate = OnDefenseSkillUpdate;
			if(oDefenseSkillUpdate != null)
			{
				oDefenseSkillUpdate(oldValue, newValue);
			}
		}

		private void HandleDataOnMidfieldUpdate(int oldValue, int newValue)
		{
			var oMidfieldSkillUpdate = OnMidfieldSkillUpdate;
			if(oMidfieldSkillUpdate != null)
			{
				oMidfieldSkillUpdate(oldValue, newValue);
			}
		}

		public void InitReferences()
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			// Country stays null until this runs.
			Country country = manager.GetCountryById(data.CountryId);
			this.country = country;
		}

		public List<Player> GetPlayersWithRole(PlayerMacroRole role)
		{
			LoadTeamData();
			List<Player> list = new List<Player>();
			for(int i = 0; i < players.Count; i++)
			{
				Player player = players[i];
				if(player.Data.Role == role)
				{
					list.Add(player);
				}
			}
			return list;
		}

		public bool MainPlayerPlaysHere()
		{
			LoadTeamData();
			for(int i = 0; i < players.Count; i++)
			{
				Player player = players[i];
				if(player.Data.Type == PlayerType.Main)
				{
					return true;
				}
			}
			return false;
		}

		public bool PlayerOfTypePlaysHere(PlayerType type)
		{
			LoadTeamData();
			for(int i = 0; i < players.Count; i++)
			{
				Player player = players[i];
				if(player.Data.Type == type)
				{
					return true;
				}
			}
			return false;
		}

		public bool PlayerPlaysHere(Player player)
		{
			LoadTeamData();
			return PlayerPlaysHere(player.Data.HashCode);
		}
		
		private bool _PlayerPlaysHere(Player player)
		{
			return PlayerPlaysHere(player.Data.HashCode);
		}
		
		public bool PlayerPlaysHere(int playerId)
		{
			LoadTeamData();
			for(int i = 0; i < players.Count; i++)
			{
				if(players[i].Data.HashCode == playerId)
				{
					return true;
				}
			}
			return false;
		}

		public bool HumanPlayerPlaysHere()
		{
			LoadTeamData();
			for(int i = 0; i < players.Count; i++)
			{
				Player player = players[i];
				if(player.Data.Type == PlayerType.Main || player.Data.Type == PlayerType.RemoteHuman)
				{
					return true;
				}
			}
			return false;
		}
		
		public int StartToCurrentDivisionDifference()
		{
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			// Year 1 is the starting season; a team with no league then gives 0.
			int initLeagueId = data.GetLeagueIdInYear(1).leagueId;
			if(initLeagueId == 0)
			{
				return 0;
			}
			int initLeagueDiv = manager.GetCompetitionByIdLatestVersion(initLeagueId).LeagueDivisionNumber;
			int currLeagueId = CurrentLeagueId;
			int currLeagueDiv = manager.GetCompetitionByIdLatestVersion(currLeagueId).LeagueDivisionNumber;
			// Start division number minus current division number: moving from division 3 to
			// division 1 gives 2, and moving from 1 to 2 gives -1.
			return initLeagueDiv - currLeagueDiv;
		}

		public List<Color> GetTeam2MainColors()
		{
			LoadTeamData();
			List<Color> colors = new List<Color>();
			// Takes the home shirt's first two colours, returning the first twice when it has only
			// one, so the home shirt needs at least one colour.
			colors.Add(data.Shirts[(int)ShirtUse.Home].shirtColors[0]);
			if(data.Shirts[(int)ShirtUse.Home].shirtColors.Count > 1)
			{
				colors.Add(data.Shirts[(int)ShirtUse.Home].shirtColors[1]);
			}
			else
			{
				colors.Add(data.Shirts[(int)ShirtUse.Home].shirtColors[0]);
			}
			return colors;
		}

		public List<CompetitionInstanceData> GetYearCompetitions(int year)
		{
			List<CompetitionInstanceData> competitions = new List<CompetitionInstanceData>();
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			// Scans every competition instance, keeping one when it has phases in the year and the
			// team plays in at least one of those phases.
			foreach(KeyValuePair<int, CompetitionInstanceData> kv in
				manager.GetCompetitionsInstances())
			{
				CompetitionInstanceData compData = kv.Value;
				if(compData.HasPhasesInYear(year))
				{
					List<int> numPhases = compData.GetPhasesNumsTeamPlaysIn(this);
					if(numPhases.Count > 0)
					{
						competitions.Add(compData);
					}
				}
			}
			return competitions;
		}
		
		public List<CompetitionInstanceData> GetYearCompetitions(int year, CompetitionType type)
		{
			List<CompetitionInstanceData> competitions = new List<CompetitionInstanceData>();
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			foreach(KeyValuePair<int, CompetitionInstanceData> kv in
				manager.GetCompetitionsInstances())
			{
				CompetitionInstanceData compData = kv.Value;
				if(compData.Competition.Type == type && compData.HasPhasesInYear(year))
				{
					List<int> numPhases = compData.GetPhasesNumsTeamPlaysIn(this);
					if(numPhases.Count > 0)
					{
						competitions.Add(compData);
					}
				}
			}
			return competitions;
		}

		public List<Match> GetTeamsMatchesInYear(int year)
		{
			List<TeamId> team = new List<TeamId>(){ data.CompleteId };
			return MatchesScheduler.GetTeamsMatchesInYear(year, team);
		}
		
		public List<Match> GetTeamsMatchesIncludingOldPhases(int year)
		{
			List<TeamId> team = new List<TeamId>(){ data.CompleteId };
			return MatchesScheduler.GetTeamsMatchesIncludingOldPhases(year, team);
		}

		public int InitialLeagueId { get { LoadTeamData(); return data.GetLeagueIdInYear(1).leagueId; } }
		public int CurrentLeagueId
		{ get
			{
				LoadTeamData();
				return data.GetLeagueIdInYear(ManagementDataManager.GetInstance().
                                              selectedGame.CurrentCalendarTime.year).leagueId;
			}
		}
		public int PreviousLeagueId
		{ get
			{
				LoadTeamData();
				return data.GetLeagueIdInYear(ManagementDataManager.GetInstance().
                                              selectedGame.CurrentCalendarTime.year - 1).leagueId;
			}
		}
		public int LastLeagueId
		{ get
			{
				LoadTeamData();
				// Looks up the year after the current one.
				return data.GetLeagueIdInYear(ManagementDataManager.GetInstance().
                                              selectedGame.CurrentCalendarTime.year + 1).leagueId;
			}
		}
		public CompetitionInstanceData CurrentLeagueInstance
		{
			get
			{
				LoadTeamData();
				ManagementDataManager manager = ManagementDataManager.GetInstance();
				// The instance whose final phase falls in the current year.
				return manager.GetCompetitionInstanceByFinalPhaseYear(
					CurrentLeagueId, manager.selectedGame.CurrentCalendarTime.year);
			}
		}
		public CompetitionInstanceData PreviousLeagueInstance
		{
			get
			{
				ManagementDataManager manager = ManagementDataManager.GetInstance();
				// Year 1 has no previous season, so the result is null.
				if(manager.selectedGame.CurrentCalendarTime.year < 2)
				{
					return null;
				}
				int leagueId = PreviousLeagueId;
				return manager.GetCompetitionInstanceByFinalPhaseYear(leagueId,
					manager.selectedGame.CurrentCalendarTime.year - 1);
			}
		}
		public CompetitionData InitialLeague
		{
			get
			{
				LoadTeamData();
				ManagementDataManager manager = ManagementDataManager.GetInstance();
				return manager.GetCompetitionByIdLatestVersion(InitialLeagueId);
			}
		}
		public CompetitionData CurrentLeague
		{ get
			{
				LoadTeamData();
				ManagementDataManager manager = ManagementDataManager.GetInstance();
				// A league id of 0 means there is no league this year, which gives null.
				if(CurrentLeagueId != 0)
				{
					return manager.GetCompetitionByIdLatestVersion(CurrentLeagueId);
				}
				return null;
			}
		}
		
		public int MostRecentLeagueRanking
		{ get
			{
				LoadTeamData();
				ManagementDataManager manager = ManagementDataManager.GetInstance();
				// Walks back from the current year over at most five years, never below year 1. A
				// year with no league stops the walk with 0, and the first year with a started
				// instance gives the rank. Year 3, for example, checks 3, 2 and 1 before falling
				// back to LeagueYear0Rank.
				for(int i = manager.selectedGame.CurrentCalendarTime.year;
                    i >= manager.selectedGame.CurrentCalendarTime.year - 4 && i >= 1; i--)
				{
					TeamData.LeagueIdInYear leagueId = data.GetLeagueIdInYear(i);
					if(leagueId.leagueId == 0)
					{
						return 0;
					}
					CompetitionInstanceData leagueInst = manager.GetCompetitionInstanceByFinalPhaseYear(leagueId.leagueId, i);
					if(leagueInst != null && leagueInst.Status != CompetitionStatus.Uninitialized)
					{
						return leagueInst.GetTeamRank(data.CompleteId);
					}
				}
				return data.LeagueYear0Rank;
			}
		}

		public int CurrentLeagueRanking
		{ get
			{
				LoadTeamData();
				CompetitionInstanceData compInst = CurrentLeagueInstance;
				if(compInst == null)
				{
					return 0;
				}
				// Returns 0 before the final phase starts, as it does when there is no instance.
				if(compInst.FinalPhase.status == CompetitionStatus.Uninitialized)
				{
					return 0;
				}
				// The rank is the 1-based position in the final phase's first group.
				IList<RankingData> ranking = compInst.FinalPhase.groups[0].ranking;
				int pos = 0;
				for(int i = 0; i < ranking.Count; i++)
				{
					if(ranking[i].teamId == data.CompleteId)
					{
						pos = i;
						break;
					}
				}
				return pos + 1;
			}
		}

		public int TotalSkill
		{ get
			{
				LoadTeamData();
				// Uses the capped skills plus temporary bonuses; TotalBaseSkill sums the raw
				// skills instead.
				TeamSkills skills = SkillsModifiedByLeagueAndTempMods;
				return skills.attack + skills.defense + skills.midfield;
			}
		}

		public int TotalBaseSkill
		{ get
			{
				LoadTeamData();
				return data.Skills.attack + data.Skills.defense + data.Skills.midfield;
			}
		}

		public void RegisterPlayer(Player player)
		{
			LoadTeamData();
			players.Add(player);
		}

		public void UnregisterPlayer(Player newPlayer)
		{
			// Matches players by data hash code rather than by reference.
			for(int i = 0; i < players.Count; i++)
			{
				Player player = players[i];
				if(player.Data.HashCode == newPlayer.Data.HashCode)
				{
					players.RemoveAt(i);
				}
			}
		}

		public override bool Equals(object obj)
		{
			if(obj == null)
			{
				return false;
			}
			Team team = obj as Team;
			if(team == null)
			{
				return false;
			}
			return Equals(team);
		}

		public bool Equals(Team team)
		{
			if(team == null)
			{
				return false;
			}
			// Compares data hash codes, so two Team objects over the same team are equal.
			return this.data.HashCode.Equals(team.data.HashCode);
		}

		public override int GetHashCode()
		{
			return this.data.CompleteId.GetHashCode();
		}

		private void WonMatch()
		{
			numConsecutiveLosses = 0;
		}

		private void LostMatch()
		{
			numConsecutiveLosses += 1;
		}

		private void DrawMatch()
		{
			numConsecutiveLosses = 0;
		}

		public void ApplyMatchResult(TeamMatchResult result)
		{
			switch(result)
			{
			case TeamMatchResult.Won: WonMatch(); break;
			case TeamMatchResult.Lost: LostMatch(); break;
			// Any result other than Won or Lost counts as a draw and ends the losing streak.
			default: DrawMatch(); break;
			}
		}

		private void LoadTeamData()
		{
			if(!dataHaveBeenLoaded)
			{
				// Asks the scope tracker to load every team of this team's country; the flag
				// itself is set only when real data is attached.
				DataScopeTracker.Instance.LoadTeamsInAssetId(data.CompleteId.countryId);
			}
		}

		public List<CompetitionQualification> GetCompetitionsQualifications()
		{
			List<CompetitionQualification> qualifs = new List<CompetitionQualification>();
			ManagementDataManager manager = ManagementDataManager.GetInstance();
			CompetitionInstanceMap competsInsts = manager.GetCompetitionsInstances();
			foreach(KeyValuePair<int, CompetitionInstanceData> compInstKv in competsInsts)
			{
				CompetitionInstanceData compInst = compInstKv.Value;
				// Only instances not yet completed and with a scheduler are asked; a positive
				// answer is stored together with the instance key.
				if(compInst.Status != CompetitionStatus.Completed)
				if(compInst.CompetitionScheduler != null)
				{
					int qualifMin = compInst.CompetitionScheduler.TeamQualifies(this);
					if(qualifMin > 0)
					{
						qualifs.Add(new CompetitionQualification(compInstKv.Key, qualifMin));
					}
				}
			}
			return qualifs;
		}

		public int GetAgentNegotiationNumWeeks(Player player)
		{
			int maxWeeksPossible = 99;
			// Weeks grow with the gap between team prestige and the player's equipped skill
			// average, clamped to 0 to 100, which gives 1 to 100 weeks. Prestige 70 and an average
			// of 40 give a gap of 30, so 1 + (int)29.7 = 30 weeks.
			float teamPres = Mathf.Clamp(Prestige - player.FootballSkillsWithEquip.AverageValue, 0, 100);
			float weight = teamPres / 100;
			int numWeeks = 1 + (int)(maxWeeksPossible * weight);
			return numWeeks;
		}

		public void GrantAttackBonus(int value)
		{
			// Keeps the larger of the new value and the current bonus, capped at 20: a current
			// bonus of 3 with value 5 gives 5, value 2 keeps 3, and value 25 gives 20.
			tempSkillsMods.attack = Mathf.Clamp(value, tempSkillsMods.attack, 20);
		}

		public void GrantMidfieldBonus(int value)
		{
			tempSkillsMods.midfield = Mathf.Clamp(value, tempSkillsMods.midfield, 20);
		}

		public void GrantDefenseBonus(int value)
		{
			tempSkillsMods.defense = Mathf.Clamp(value, tempSkillsMods.defense, 20);
		}

		public void ClearSkillsBonus()
		{
			// Zeroes all three bonuses, leaving only the division-capped skills.
			tempSkillsMods.attack = 0;
			tempSkillsMods.midfield = 0;
			tempSkillsMods.defense = 0;
		}
	}
}
