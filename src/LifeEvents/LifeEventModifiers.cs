/*
 * Applies the effects of a chosen life event option to the game. These cover menu navigation and
 * locks, relations, money, energy, contracts, captaincy, injury, player prefs, the life events
 * cache, extractors, and finally a training or tutorial launch. ApplyChoiceModifiers is the entry
 * point and runs the helpers in a fixed order. Many helpers treat a zero, null or empty field as
 * nothing to do. Timestamps live in LifeEventsCache as paired "required_" and "current_" integer
 * entries that the timestamp helpers copy and bump against each other.
 */
using UnityEngine;
using static StaticConf.Game;
using UIMenu;
using FootballManagement;
using GameModes;
using Utils;


namespace LifeEvents
{
	public static class LifeEventModifiers
	{
		/// <summary>
		/// Order matters where helpers touch the same state. Timestamps are set, then reverted,
		/// then aligned, then increased, so a name listed for both alignment and increase ends with
		/// required one above current. Extractors are disabled after being enabled. When
		/// ScheduledTraining is true, training starts and the tutorial id is ignored.
		/// </summary>
		public static void ApplyChoiceModifiers( LifeEventChoiceInfo choiceInfo )
		{
			/* UI MODIFIERS */
			OpenMenuPage( choiceInfo.OpenMenuPage );
			OpenShopPage( choiceInfo.OpenShopPage );
			LockMenuContents( choiceInfo.ContentsToLock );
			UnlockMenuContents( choiceInfo.ContentsToUnlock );
			
			ModifyCoachRelation( choiceInfo.AffectedTeamId, choiceInfo.CoachRel );
			ModifyTeamRelation( choiceInfo.AffectedTeamId, choiceInfo.TeamRel );
			ModifyFanRelation( choiceInfo.AffectedTeamId, choiceInfo.FanRel );
			ModifySponsorRelation( choiceInfo.SponsorRel );
			ModifyMoney( choiceInfo.Money );
			ModifyEnergy( choiceInfo.Energy );
			RemoveItem( choiceInfo.ItemLostID );
			ForceContract( choiceInfo.ForceContractID, choiceInfo.ContractOfferBonus );
			AssignContractPrestigeBonus( choiceInfo.ContractPrestigeBonus );
			SetCaptainStatus( choiceInfo.AffectedTeamId, choiceInfo.AquireCaptainStatus, choiceInfo.LostCaptainStatus );
			InjuryPlayer( choiceInfo.Injury );
			
			CreatePlayerPref( choiceInfo.CreateLocalPref );
			DeletePlayerPref( choiceInfo.DeleteLocalPref );
			CreateCacheKey( choiceInfo.CacheKeysToCreate );
			DeleteCacheKey( choiceInfo.CacheKeysToRemove );
			SetRequiredTimestamps( choiceInfo.TimestampsToSet );
			RevertTimestamps( choiceInfo.TimestampsToRevert );
			AlignTimestamps( choiceInfo.TimestampsToAlign );
			IncreaseRequiredTimestamps( choiceInfo.TimestampsToIncrease );
			UpdateStorylinesProgress( choiceInfo.StorylinesToUpdate );
			
			EnableExtractors( choiceInfo.ExtractorsToEnable );
			DisableExtractors( choiceInfo.ExtractorsToDisable );
			
			if ( choiceInfo.ScheduledTraining ) BeginTraining( choiceInfo.TrainingSkillType );
			else BeginTutorial( choiceInfo.TutorialID );
		}
		
		private static void ModifyCoachRelation( TeamId teamId, float rel )
		{
			// A team id of zero means no team is affected, so the contract lookup is skipped; the
			// fan and team relation helpers below use the same guard.
			if ( teamId.teamId != 0 )
			ManagementDataManager.GetInstance().MainPlayer.GetContractByContractorID( teamId ).ModifyCoachRelation( rel );
		}
		
		private static void ModifyTeamRelation( TeamId teamId, float rel )
		{
			if ( teamId.teamId != 0 )
			ManagementDataManager.GetInstance().MainPlayer.GetContractByContractorID( teamId ).ModifyTeamRelation( rel );
		}
		
		private static void ModifyFanRelation( TeamId teamId, float rel )
		{
			if ( teamId.teamId != 0 )
			ManagementDataManager.GetInstance().MainPlayer.GetContractByContractorID( teamId ).ModifyFansRelation( rel );
		}
		
		private static void ModifySponsorRelation( float rel )
		{
			// Reads the stats, adds the change to the sponsor relation and hands them back through
			// ApplyData. Unlike the team relations there is no zero check, so this runs on every
			// choice.
			PlayerStats ps = ManagementDataManager.GetInstance().MainPlayer.Data.Stats;
			ps.sponsorsRelation += rel;
			ManagementDataManager.GetInstance().MainPlayer.Data.ApplyData( ps );
		}
		
		private static void ModifyGirlfriendRelation( float rel )
		{
			PlayerStats ps = ManagementDataManager.GetInstance().MainPlayer.Data.Stats;
			ps.girlfriendRelation += rel;
			ManagementDataManager.GetInstance().MainPlayer.Data.ApplyData( ps );
		}
		
		private static void ModifyMoney( int money )
		{
			ManagementDataManager.GetInstance().MainPlayer.Data.ApplyMoneyModifier( money );
		}
		
		private static void ModifyEnergy( float nrg )
		{
			GameLogic.GameInfo.AddEnergy( nrg );
		}
		
		private static void ForceContract( int countryId, float offerBonus )
		{
			// A country id of zero means no forced contract. Otherwise a pending negotiation
			// carrying the country id and money bonus is stored on the main player for the end of
			// the season, replacing any earlier one.
			if ( countryId != 0 )
			{
				ForceCountryTeamContractNegotiation force = new ForceCountryTeamContractNegotiation();
				force.countryId = countryId; force.moneyBonus = offerBonus;
				
				ManagementDataManager.GetInstance().MainPlayer.EndOfSeasonForceContract = force;
			}
		}
		
		private static void AssignContractPrestigeBonus( int bonus )
		{
			// Only a positive bonus is stored; zero or a negative value leaves any earlier
			// end-of-season prestige bonus in place.
			if ( bonus > 0 )
				ManagementDataManager.GetInstance().MainPlayer.EndOfSeasonContractsPrestigeBonus = bonus;
		}
		
		private static void SetCaptainStatus( TeamId teamId, bool aquireStatus, bool lostStatus )
		{
			// If both flags are set, acquiring wins and the loss is ignored. The captaincy is
			// keyed by the id from the affected team's contract data.
			if ( aquireStatus )
			{
				PlayerContract pc = ManagementDataManager.GetInstance().MainPlayer.GetContractByContractorID( teamId );
				ManagementDataManager.GetInstance().MainPlayer.Data.SetTeamCaptain( pc.Data.id, true );
			}
			else if ( lostStatus )
			{
				PlayerContract pc = ManagementDataManager.GetInstance().MainPlayer.GetContractByContractorID( teamId );
				ManagementDataManager.GetInstance().MainPlayer.Data.SetTeamCaptain( pc.Data.id, false );
			}
		}
		
		private static void RemoveItem( int itemId )
		{
			// Zero means no item is lost.
			if ( itemId != 0 )
				ManagementDataManager.GetInstance().MainPlayer.Data.RemoveItem( itemId );
		}
		
		private static void OpenMenuPage( string pageMenuContent )
		{
			if (!string.IsNullOrEmpty(pageMenuContent))
			{		
				// Menu contents are looked up by the hash code of their string name, so page names
				// must match the names the menu uses.
				int homeId = "NavBarContentHome".GetHashCode();
				NavBarContent ncHome = UIController.Menu.GetMenuContent< NavBarContent >( homeId );
				// When the home navigation bar is already showing, it just moves to the page.
				// Otherwise the page becomes the initial one and the continue menu configuration
				// is shown with only that page's content, hiding the rest.
				if ( ncHome.IsActive )
				{
					ncHome.MoveToPage( pageMenuContent );
				}
				else
				{
					ncHome.SetInitialPageToShowWithContentId( pageMenuContent );
					UIController.Menu.ShowContentsAndHideAll(
						MenuConfiguratorId.ConfContinueMenu, new [] { pageMenuContent.GetHashCode() } );
				}
			}
		}
		
		private static void OpenShopPage( string shopPageContent )
		{
			if ( !string.IsNullOrEmpty( shopPageContent ) )
			{		
				int shopId = "NavBarContentShop".GetHashCode();
				NavBarContent ncShop = UIController.Menu.GetMenuContent< NavBarContent >( shopId );
				if ( ncShop.IsActive )
				{
					ncShop.MoveToPage( shopPageContent );
				}
				else
				{
					ncShop.SetInitialPageToShowWithContentId( shopPageContent );
					// Same flow as OpenMenuPage but for the shop navigation bar and its shop items
					// configuration, using the push-undo show call.
					UIController.Menu.ShowContentsPushUndoAndHideAll(
						MenuConfiguratorId.ConfContinueMenuShopItems, new [] { shopPageContent.GetHashCode() } );
				}
			}
		}
		
		private static void LockMenuContents( string[] contents )
		{
			// Each name is hashed to find its menu content, whose interactions are turned off. The
			// array has no null check, so it must be non-null, even if empty.
			for ( int i = 0 ; i < contents.Length ; i++ )
			{
				IMenuContent content = UIController.Menu.GetMenuContent< IMenuContent >( contents[ i ].GetHashCode() );
				content.DeactivateInteractions();
			}
		}
		
		private static void UnlockMenuContents( string[] contents )
		{
			for ( int i = 0 ; i < contents.Length ; i++ )
			{
				IMenuContent content = UIController.Menu.GetMenuContent< IMenuContent >( contents[ i ].GetHashCode() );
				content.ActivateInteractions();
			}
		}
		
		public static void CreatePlayerPref( string key )
		{
			Debug.Log ("LifeEventsModifiers.CreatePlayerPref: " + key);
			// Creates the key with value 0 only when absent, so an existing value is kept.
			if ( key != null && key != string.Empty && !UnityEngine.PlayerPrefs.HasKey( key ) )
			{
				UnityEngine.PlayerPrefs.SetInt( key, 0 );
			}
		}
		
		public static void DeletePlayerPref( string key )
		{
			Debug.Log ("LifeEventsModifiers.DeletePlayerPref: " + key);
			if ( key != null && key != string.Empty && UnityEngine.PlayerPrefs.HasKey( key ) )
			{
				UnityEngine.PlayerPrefs.DeleteKey( key );
			}
		}
		
		/* LIFE EVENTS CACHE STUFF */
		private static void CreateCacheKey( LifeEventChoiceInfo.CacheKey[] cacheKeys )
		{
			// Each pair is written, replacing any value already under that key.
			if ( cacheKeys != null )
				for (int i = 0 ; i < cacheKeys.Length ; ++i )
					LifeEventsCache.SetKey( cacheKeys[ i ].key, cacheKeys[ i ].val );
		}
		
		private static void DeleteCacheKey( string[] keys )
		{
			if ( keys != null )
				for ( int i = 0 ; i < keys.Length ; ++i )
					LifeEventsCache.UnsetKey( keys[ i ] );
		}
		
		private static void SetRequiredTimestamps( LifeEventChoiceInfo.CacheKey[] timestamps )
		{
			// Key "x" with value 3 becomes required_x = 3.
			SetTimestamps( "required_", timestamps );
		}
		
		private static void IncreaseRequiredTimestamps( params string[] timestamps )
		{
			IncreaseTimestamps( "required_", timestamps );
		}
		
		private static void SetTimestamps( string prefix, LifeEventChoiceInfo.CacheKey[] timestamps )
		{
			if ( timestamps != null )
				for ( int i = 0 ; i < timestamps.Length ; ++i )
					LifeEventsCache.SetKey( prefix + timestamps[i].key, timestamps[ i ].val );
		}
		
		private static void IncreaseTimestamps( string prefix, string[] timestamps )
		{
			if ( timestamps != null )
				for ( int i = 0 ; i < timestamps.Length ; ++i )
				{
					object oldTimestamp = LifeEventsCache.GetKey( prefix + timestamps[ i ] );
					// An existing value must be a boxed int and is bumped by one, so required_x 3
					// becomes 4. A missing entry starts at 0 rather than 1.
					int newTimestamp = oldTimestamp != null ? (int)oldTimestamp + 1 : 0 ;
					LifeEventsCache.SetKey( prefix + timestamps[ i ], newTimestamp );
				}
		}
		
		public static void RevertTimestamps( params string[] timestamps )
		{
			if ( timestamps != null )
				for ( int i = 0 ; i < timestamps.Length ; ++i )
				{
					// Rolls required back to current: current_x 2 with required_x 5 leaves
					// required_x 2. Without a current value, both are reset to 0.
					object oldTimestamp = LifeEventsCache.GetKey( "current_" + timestamps[ i ] );
					if ( oldTimestamp != null )
					{
						LifeEventsCache.SetKey( "required_" + timestamps[ i ], (int)oldTimestamp );
					}
					else
					{
						LifeEventsCache.SetKey( "current_" + timestamps[ i ], 0 );
						LifeEventsCache.SetKey( "required_" + timestamps[ i ], 0 );
					}
				}
		}
		
		public static void AlignTimestamps( params string[] timestamps )
		{
			if ( timestamps != null )
				for ( int i = 0 ; i < timestamps.Length ; ++i )
				{
					// Moves current to required: required_x 4 makes current_x 4. Without a
					// required value, both are reset to 0.
					object oldTimestamp = LifeEventsCache.GetKey( "required_" + timestamps[ i ] );
					if ( oldTimestamp != null )
					{
						LifeEventsCache.SetKey( "current_" + timestamps[ i ], (int)oldTimestamp );
					}
					else
					{
						LifeEventsCache.SetKey( "current_" + timestamps[ i ], 0 );
						LifeEventsCache.SetKey( "required_" + timestamps[ i ], 0 );
					}
				}
		}
		
		public static void InvalidateTimestamps( params string[] timestamps )
		{
			// Leaves required one ahead of current: required_x 4 gives current_x 4 and required_x
			// 5. A name with no entries ends with current 0 and required 1.
			AlignTimestamps( timestamps );
			IncreaseRequiredTimestamps( timestamps );
		}
		
		private static void InjuryPlayer( int injury )
		{
			if ( injury != 0 )
			{
				PlayerStats ps = ManagementDataManager.GetInstance().MainPlayer.Data.Stats;
				ps.injuryLevel += injury;
				ManagementDataManager.GetInstance().MainPlayer.Data.ApplyData( ps );
			}
		}
		
		private static void UpdateStorylinesProgress( LifeEventChoiceInfo.Storyline[] storylines )
		{
			for ( int i = 0 ; i < storylines.Length ; ++i )
			{
				// Progress only moves forward. A stored 3 with progress 2 is skipped, while
				// progress 5 overwrites it, and an absent key is always written.
				if ( PlayerPrefs.HasKey( storylines[i].name ) )
				{
					int pref = PlayerPrefs.GetInt( storylines[i].name );
					if ( pref >= storylines[i].progress ) continue;
				}
				PlayerPrefs.SetInt( storylines[i].name, storylines[i].progress );
			}
		}
		
		private static void BeginTutorial( int tutorialId )
		{
			// A negative id means no tutorial; otherwise the tutorial is scheduled before the
			// tutorial mode is launched.
			if ( tutorialId >= 0 )
			{
				ScheduledTutorial.Instance.ScheduleTutorial( tutorialId );
				ZenmeLorGameModeLauncher.Instance.BeginMode( GameMode.Tutorial );
			}
		}
		
		private static void BeginTraining( SkillType skillType )
		{
			ScheduledEnhancedTraining.Instance.Schedule( skillType, ScheduledTraining.RewardType.Skill );
			ZenmeLorGameModeLauncher.Instance.BeginMode( GameMode.EnhancedTraining );
		}
		
		/* EXTRACTORS */
		private static void EnableExtractors( int[] ids )
		{
			// Each id is passed to the life events manager; the array has no null check.
			for ( int i = 0 ; i < ids.Length ; i++ )
			{
				LifeEventsManager.Instance.EnableExtractor( ids[ i ] );
			}
		}
		
		private static void DisableExtractors( int[] ids )
		{
			for ( int i = 0 ; i < ids.Length ; i++ )
			{
				LifeEventsManager.Instance.DisableExtractor( ids[ i ] );
			}
		}
	}
}
