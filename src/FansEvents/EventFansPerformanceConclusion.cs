using UnityEngine;
using System;
using LifeEvents;
using FootballManagement;

namespace FansEvents
{
	public class EventFansPerformanceConclusion : SoccerLifeEvent 
	{
		const LifeEventStyle eventStyle = LifeEventStyle.Default;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

		float relMod;
		string[] pagesText;
		/// <summary>
		/// Starts as Club, but IsAvailable replaces it with the type cached when the challenge was
		/// accepted.
		/// </summary>
		TeamType selectedType = TeamType.Club;
		bool won = true;

		public EventFansPerformanceConclusion(string eventId, float relationMod, bool wonMatch, params string[] randomPages) : base(eventId, eventStyle, eventType, eventChoice) 
		{	
			this.Init(eventId, relationMod, wonMatch, randomPages);
		}
		
		private void Init(string eventId, float relationMod, bool wonMatch, params string[] pages)
		{
			this.relMod = relationMod;
			this.won = wonMatch;
			this.pagesText = pages;
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage(string.Empty, 
				pagesText[UnityEngine.Random.Range(0, pagesText.Length)], 
				"icon_fans");
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();			
			
			requirements.CacheKeyExists = "fans_performance_check";
			// With won set, the last match must not have been lost. With it cleared, the last
			// match must have been lost.
			requirements.LostLastMatch = !won;
			
			if(this.selectedType == TeamType.Club) 
			{
				requirements.LastMatchPlayedWithClub = true;				
			}
			else if(this.selectedType == TeamType.National) 
			{
				requirements.LastMatchPlayedWithNational = true;
			}
			
			requirements.CheckPlayedMatch();
		}	
		
		public override bool IsAvailable()
		{
			if(LifeEventsCache.KeyExists("fans_performance_check_team_type")) 
			{
				this.selectedType = (TeamType)LifeEventsCache.GetKey("fans_performance_check_team_type");
				return base.IsAvailable();
			}
			else 
			{
				// Without the type key, the check key is removed so that EventFansPerformance's
				// CacheKeyNotExists requirement can pass and the challenge can be offered again.
				LifeEventsCache.UnsetKey("fans_performance_check");
			}
			
			return false;
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo) 
		{
			UIMenu.PageStatusMenuContent statusMenu = UIController.Menu.GetMenuContent<UIMenu.PageStatusMenuContent>("PageStatusMenuContent".GetHashCode());
			statusMenu.SetContentGridToShow("PageRelationContent");		

			choiceInfo.OpenMenuPage = "PageStatusMenuContent";
			
			// EventFansPerformance.SetYes stored the team's CompleteId under this key, hence the
			// cast to TeamId.
			TeamId id = (TeamId)LifeEventsCache.GetKey("fans_performance_check");
			choiceInfo.AffectedTeamId = id;
			
			choiceInfo.FanRel = this.relMod;
			
			choiceInfo.DisableRandomEvents();
			choiceInfo.RemoveCacheKey("fans_performance_check");
		}
	}
}
