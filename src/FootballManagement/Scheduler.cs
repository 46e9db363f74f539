/*
 * Drives the weekly calendar. The singleton Scheduler loops: it generates competition instances
 * and matches, schedules matches for the current week, and advances the week and year while
 * nothing gets scheduled, until no further pass is requested. Requests made while a run is active
 * only set flags, which the running loop picks up, instead of starting a nested run.
 * ListIdentifier and SchedulingData address team lists: final lists by group and list number, and
 * temporary lists by list number, all counted from 1 and created on demand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
    public class Scheduler
    {
        /// <summary>
        /// Caps the passes in one run; once 100 passes have run, a pass that schedules nothing no
        /// longer asks for another.
        /// </summary>
        private const int MaxMatchesSchedulingAttempts = 100;
		
		private static readonly Scheduler instance;
		private bool scheduling;
		private bool needToScheduleCompetitions;
		private bool needToScheduleMatches;

		private int numMatchesSchedulingAttempts;
		
		public event Action OnFinishedScheduling;
		public event Action<int> OnEndedYear;
		public event Action<int> OnStartedNewYear;
		
		public static Scheduler Instance
		{
			get
			{ return instance; }
		}
		
		static Scheduler()
		{
			instance = new Scheduler();
			instance.Init();
		}
		
		private Scheduler()
		{}
		
		private void Init()
		{
			
		}
		
		/// <summary>
		/// Both flags are cleared at the start of each pass, so the loop continues only when this
		/// pass or an event handler sets them again. A pass that schedules matches updates the main
		/// player and ends the loop unless a flag was set. A pass that schedules none may advance
		/// the week, or push scheduling one week further ahead, and ask for another pass.
		/// </summary>
		private void ScheduleAndPlay()
		{
			scheduling = true;
			
			ManagementDataManager mdm = ManagementDataManager.GetInstance();
			int numScheduledMatches = 0;

			int matchesPostponedCount = 0;
			while(needToScheduleCompetitions || needToScheduleMatches)
			{
				bool scheduleCompetitions = needToScheduleCompetitions;
				
				needToScheduleMatches = false;
				needToScheduleCompetitions = false;
				
				if(scheduleCompetitions)
				{ MatchesGeneration.GenerateCompetitionInstances(); }

				MatchesGeneration.GenerateMatches();
				numMatchesSchedulingAttempts++;

				int currentYear = mdm.selectedGame.CurrentCalendarTime.year;
				
				MatchPlayer mplr = MatchPlayer.GetInstance();
				
				// True only when the friendly match was generated and is still among the matches
				// in play.
				bool onlineFriendlyMatchHasBeenGenerated = mplr.FriendlyMatchHasBeenGenerated &&
                    mplr.GetMatchInPlay(mplr.FriendlyMatch.Id) != null;
				
				// Looks ahead of the calendar by the number of postponements made in this run, so
				// after one postponement at week 1 the pass schedules week 2 without changing the
				// date.
				WeekOfYear weekToSchedule = mdm.selectedGame.CurrentCalendarTime + matchesPostponedCount;
				numScheduledMatches = MatchesScheduler.ScheduleMatches(weekToSchedule, onlineFriendlyMatchHasBeenGenerated);
				
				if(numScheduledMatches == 0)
				{
					bool generatingNewWeekMatches, handlePostponementOfFutureMatches;
					
					// && binds tighter than ||, so this holds for a non-tutorial club or for any
					// national team.
					if(mdm.MainPlayer.Club != null && mdm.MainPlayer.Club.Data.Type != TeamType.Tutorial 
                        || mdm.MainPlayer.NationalTeam != null)
					{
						if(mdm.MainPlayer.HasInterestedLeaguesOrClubs())
						{
							// In week 1, a main player with interested leagues or clubs does not
							// move the calendar; the postponement count grows instead.
							if(mdm.selectedGame.CurrentCalendarTime.week == 1)
							{
								generatingNewWeekMatches = false;
								matchesPostponedCount++;
							}
							else
							{ generatingNewWeekMatches = true; }
						}
						else
						{ generatingNewWeekMatches = true; }

						handlePostponementOfFutureMatches = true;
					}
					else
					{
						generatingNewWeekMatches = false;
						handlePostponementOfFutureMatches = false;
					}
					
					if(generatingNewWeekMatches || handlePostponementOfFutureMatches)
					{
						// Another pass is requested only below the attempt cap.
						if(numMatchesSchedulingAttempts < MaxMatchesSchedulingAttempts)
						{ needToScheduleMatches = true; }
					}
					
					if(generatingNewWeekMatches)
					{
						WeekOfYear weekOfYear = mdm.selectedGame.CurrentCalendarTime;
						weekOfYear += 1;
						
						// The consequences of the week just played are applied before the stored
						// date moves on.
						Scheduling.ApplyNewWeekConsequences();
						
						mdm.selectedGame.ApplyData(weekOfYear);
						// Crossing into a new year fires the end and start events around the
						// yearly consequences, then requests competition generation for the new
						// year by setting the flags; the attempt count of this run is kept.
						if(currentYear < mdm.selectedGame.CurrentCalendarTime.year)
						{
							if(OnEndedYear != null)
							{ OnEndedYear(currentYear); }
							Scheduling.ApplyNewYearConsequences();
							if(OnStartedNewYear != null)
							{ OnStartedNewYear(mdm.selectedGame.CurrentCalendarTime.year); }
							
							needToScheduleCompetitions = true;
							needToScheduleMatches = true;
						}
					}
				}
				else
				{
					mdm.MainPlayer.UpdateScheduledMatches();
					MatchPlayer.GetInstance().PrepareForPlayHumanPlayersMatches();
				}
			}
			
			scheduling = false;
			
			if(OnFinishedScheduling != null)
			{ OnFinishedScheduling(); }
		}
		
		/// <summary>
		/// Resets the attempt count and requests both competition and match generation; during a
		/// running pass, only the flags change and that loop carries on.
		/// </summary>
		public void ScheduleCompetitionsAndMatches()
		{
			numMatchesSchedulingAttempts = 0;
			needToScheduleCompetitions = true;
			needToScheduleMatches = true;
			
			if(!scheduling)
			{ ScheduleAndPlay(); }
		}
		
		/// <summary>
		/// Like ScheduleCompetitionsAndMatches, but it does not ask for new competition instances.
		/// </summary>
		public void ScheduleMatches()
		{
			numMatchesSchedulingAttempts = 0;
			needToScheduleMatches = true;
			
			if(!scheduling)
			{ ScheduleAndPlay(); }
		}
		
		public void PlayMatchesOfCompetitionInstance(CompetitionInstanceData competInst, int phaseNum, WeekOfYear calendarTime)
		{
			MatchesScheduler.PlayMatchesOfCompetitionInstance(competInst, phaseNum, calendarTime);
		}
    }
	
	/// <summary>
	/// Names one team list in SchedulingData by its kind, group and list number, counted from 1;
	/// groupNum is ignored for temporary lists.
	/// </summary>
	public class ListIdentifier
	{
		public SchedulingListType listType;
		public int groupNum;
		public int listNum;
		
		public ListIdentifier()
		{}
		
		public ListIdentifier(SchedulingListType listType, int groupNum, int listNum)
		{
			this.listType = listType;
			this.groupNum = groupNum;
			this.listNum = listNum;
		}
		
		/// <summary>
		/// Each read returns a new instance, so a caller may change it without affecting others.
		/// </summary>
		public static ListIdentifier List1Group1
		{
			get
			{
				ListIdentifier li = new ListIdentifier();
				li.listType = SchedulingListType.Final;
				li.groupNum = 1;
				li.listNum = 1;
				return li;
			}
		}
		
		public static ListIdentifier List2Group1
		{
			get
			{
				ListIdentifier li = new ListIdentifier();
				li.listType = SchedulingListType.Final;
				li.groupNum = 1;
				li.listNum = 2;
				return li;
			}
		}
		
		public override string ToString()
		{
			return ("[" + listType.ToString() + " " + listNum + " group " + groupNum + "]");
		}
	}
	
	public class SchedulingData
	{
		private List<List<List<Team>>> groups = new List<List<List<Team>>>();
		public List<List<List<Team>>> Groups
		{ get { return groups; } }
		
		private List<List<Team>> tempLists = new List<List<Team>>();
		public List<List<Team>> TempLists
		{ get { return tempLists; } }
		
		public SchedulingData()
		{}
		
		/// <summary>
		/// Grows the nested lists until the requested one exists, so the numbers must be 1 or more.
		/// For example, with no groups, group 2 and list 3 adds two groups and three lists to the
		/// second group, then returns groups[1][2].
		/// </summary>
		public List<Team> GetList(ListIdentifier listIdentifier)
		{
			if(listIdentifier.listType == SchedulingListType.Final)
			{
				for(int i = groups.Count; i < listIdentifier.groupNum; i++)
				{
					List<List<Team>> list = new List<List<Team>>();
					groups.Add(list);
				}
				
				for(int i = groups[listIdentifier.groupNum - 1].Count; i < listIdentifier.listNum; i++)
				{
					List<Team> list = new List<Team>();
					groups[listIdentifier.groupNum - 1].Add(list);
				}

				return groups[listIdentifier.groupNum - 1][listIdentifier.listNum - 1];
			}
			else
			{
				for(int i = tempLists.Count; i < listIdentifier.listNum; i++)
				{
					List<Team> list = new List<Team>();
					tempLists.Add(list);
				}
				
				return tempLists[listIdentifier.listNum - 1];
			}
		}
	}
}
