/*
 * Decides whether a life event's conditions hold for the main player right now.
 * CheckDefaultRequirements reads a LifeEventDefaultRequirements object and, for each requirement
 * whose Required flag is set, calls one of the small predicates below. It counts the predicates
 * that pass and compares that count with a threshold. The predicates read shared game state: the
 * ManagementDataManager main player, the last ended match, the active match, the FSM, the
 * notification bar, PlayerPrefs and LifeEventsCache. Several numeric checks use the sign of the
 * configured value as a direction, so a positive value means "at least" and a negative one means
 * "at most its absolute value".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using FootballManagement;

namespace LifeEvents
{
	// Class witch provide methods to check life event data
	public static class LifeEventsCheck
	{
		/// <summary>
		/// Each line adds one only when its Required flag is set and its predicate passes. Because
		/// &amp;&amp; short-circuits, predicates for unset flags are never called, so RandomChance
		/// draws no random number and no player data is read for them. The result is a threshold,
		/// not an all-of test. For example, with three flags set, two passing and TotalRequirements
		/// 2, the result is true; with TotalRequirements 3 it is false. A TotalRequirements of 0 or
		/// less always passes.
		/// </summary>
		public static bool CheckDefaultRequirements(LifeEventDefaultRequirements requirements)
		{
			// Init total requirements flag
			int totalReq = 0;

			// Check requirements
			totalReq += (requirements.RequiredInvolvedTeamIsValid && (requirements.InvolvedTeam != null) == requirements.InvolvedTeamIsValid) ? 1 : 0;
			totalReq += (requirements.RequiredTeamType && CheckTeamType(requirements.InvolvedTeam, requirements.TeamType)) ? 1 : 0;
			totalReq += (requirements.RequiredProfessionalTeam && ProfessionalClub(requirements.InvolvedTeam, requirements.ProfessionalTeam)) ? 1 : 0;
			totalReq += (requirements.RequiredInitialLeagueLevel && InitialLeagueLevel(requirements.InvolvedTeam, requirements.InitialLeagueLevel)) ? 1 : 0;
			totalReq += (requirements.RequiredTeamSameCountry && PlayerTeamNationality(requirements.InvolvedTeam, requirements.TeamSameCountry)) ? 1 : 0;
			totalReq += (requirements.RequiredCarLevel && PlayerItemLevel(ItemType.Car, requirements.CarLevel)) ? 1 : 0;
			totalReq += (requirements.RequiredClothLevel && PlayerItemLevel(ItemType.Accessory, requirements.ClothLevel)) ? 1 : 0;
			totalReq += (requirements.RequiredHouseLevel && PlayerItemLevel(ItemType.House, requirements.HouseLevel)) ? 1 : 0;
			totalReq += (requirements.RequiredPlaneLevel && PlayerItemLevel(ItemType.Jet, requirements.PlaneLevel)) ? 1 : 0;
			totalReq += (requirements.RequiredCoachRelation && CoachRelation(requirements.InvolvedContract, requirements.CoachRelation)) ? 1 : 0;
			totalReq += (requirements.RequiredTeamRelation && TeamRelation(requirements.InvolvedContract, requirements.TeamRelation)) ? 1 : 0;
			totalReq += (requirements.RequiredFanRelation && FanRelation(requirements.InvolvedContract, requirements.FanRelation)) ? 1 : 0;
			totalReq += (requirements.RequiredPrestigeLevel && PlayerPrestige(requirements.PrestigeLevel)) ? 1 : 0;
			totalReq += (requirements.RequiredLifestyleLevel && PlayerLifestyle(requirements.LifestyleLevel)) ? 1 : 0;
			totalReq += (requirements.RequiredEquipTypeAvail && PlayerHasItemType(requirements.EquipTypeAvailable)) ? 1 : 0;
			totalReq += (requirements.RequiredEquipTypeNotAvail && !PlayerHasItemType(requirements.EquipTypeNotAvailable)) ? 1 : 0;
			// Compares with CaptainStatus, so a false setting passes for a non-captain and also
			// when there is no contract.
			totalReq += (requirements.RequiredCaptainStatus && PlayerIsCaptain(requirements.InvolvedContract) == requirements.CaptainStatus) ? 1 : 0;
			totalReq += (requirements.RequiredEndOfSeason && EndOfLeague()) ? 1 : 0;
			totalReq += (requirements.RequiredWonLastMatch && WonLastMatch(requirements.WonLastMatch)) ? 1 : 0;
			totalReq += (requirements.RequiredLostLastMatch && LostLastMatch(requirements.LostLastMatch)) ? 1 : 0;
			totalReq += (requirements.RequiredLastMatchPlayedWithClub && LastMatchPlayedWithClub(requirements.LastMatchPlayedWithClub)) ? 1 : 0;
			totalReq += (requirements.RequiredLastMatchPlayedWithNational && LastMatchPlayedWithNational(requirements.LastMatchPlayedWithNational)) ? 1 : 0;
			totalReq += (requirements.RequiredWonLastMatchWithInvolvedTeam && WonLastMatchWithInvolvedTeam(requirements.WonLastMatchWithInvolvedTeam, requirements.InvolvedTeam)) ? 1 : 0;
			totalReq += (requirements.RequiredLostLastMatchWithInvolvedTeam && LostLastMatchWithInvolvedTeam(requirements.LostLastMatchWithInvolvedTeam, requirements.InvolvedTeam)) ? 1 : 0;
			totalReq += (requirements.RequiredLastMatchPlayedWithInvolvedTeam && LastMatchPlayedWithInvolvedTeam(requirements.LastMatchPlayedWithInvolvedTeam, requirements.InvolvedTeam)) ? 1 : 0;
			totalReq += (requirements.RequiredChance && RandomChance(requirements.Chance)) ? 1 : 0;
			totalReq += (requirements.RequiredContentId && MenuContent(requirements.ContentId)) ? 1 : 0;
			totalReq += (requirements.RequiredLocalPrefExists && LocalPrefExists(requirements.LocalPrefExists)) ? 1 : 0;
			totalReq += (requirements.RequiredLocalPrefNotExists && !LocalPrefExists(requirements.LocalPrefNotExists)) ? 1 : 0;
			totalReq += (requirements.RequiredCacheKeyExists && CacheKeyExists(requirements.CacheKeyExists)) ? 1 : 0;
			totalReq += (requirements.RequiredCacheKeyNotExists && !CacheKeyExists(requirements.CacheKeyNotExists)) ? 1 : 0;
			totalReq += (requirements.RequiredUpdatedTimestamps && UpdatedTimestamps(requirements.UpdatedTimestamp)) ? 1 : 0;
			totalReq += (requirements.RequiredFsmStates && CurrentFsmState(requirements.FsmStates)) ? 1 : 0;
			totalReq += (requirements.RequiredNewContractsAvailable && CheckNewContractsAvailable(requirements.NewContractsAvailable)) ? 1 : 0;
			totalReq += (requirements.RequiredNewSponsorsAvailable && CheckNewSponsorsAvailable(requirements.NewSponsorsAvailable)) ? 1 : 0;
			totalReq += (requirements.RequiredStorylineProgressionAt && CheckStorylineProgressAt(requirements.StorylineProgressionAt)) ? 1 : 0;
			totalReq += (requirements.RequiredStorylineProgressionAfter && CheckStorylineProgressAfter(requirements.StorylineProgressionAfter)) ? 1 : 0;
			totalReq += (requirements.RequiredStorylineProgressionBefore && CheckStorylineProgressBefore(requirements.StorylineProgressionBefore)) ? 1 : 0;
			totalReq += (requirements.RequiredPlayerLevel && CheckPlayerLevel(requirements.PlayerLevel)) ? 1 : 0;
			totalReq += (requirements.RequiredPlayerEnergy && CheckPlayerEnergy(requirements.PlayerEnergy)) ? 1 : 0;
			totalReq += (requirements.RequiredTutorialMatchStep && CheckTutorialMatchStep(requirements.TutorialMatchStep)) ? 1 : 0;
			totalReq += (requirements.RequiredTutorialMatchValidOutcome && CheckTutorialMatchValidOutcome(requirements.TutorialMatchValidOutcome)) ? 1 : 0;
			totalReq += (requirements.RequiredTutorialMatchTag && CheckTutorialMatchTag(requirements.TutorialMatchTag)) ? 1 : 0;
			totalReq += (requirements.RequiredTutorialMatchId && CheckTutorialMatchId(requirements.TutorialMatchId)) ? 1 : 0;
			totalReq += (requirements.RequiredConvocationStatus && CheckConvocationStatus(requirements.ConvocationStatus, requirements.TeamType)) ? 1 : 0;
			// This needs the performance check to pass as well as the match-man status to equal
			// MatchManStatus. A false MatchManStatus therefore means the player performed well but
			// was not chosen as match man.
			totalReq += (requirements.RequiredMatchManStatus && IsPlayerGoodInMatch(8f) && PlayerIsMatchMan() == requirements.MatchManStatus) ? 1 : 0;
			totalReq += (requirements.RequiredPlayerPerformance && IsPlayerGoodInMatch(requirements.PlayerPerformance)) ? 1 : 0;
			totalReq += (requirements.RequiredWind && IsWindPresent(requirements.RequiredWind)) ? 1 : 0;
			totalReq += (requirements.RequiredPlayerInjuryStatus && CheckPlayerInjuryStatus(requirements.PlayerInjuried)) ? 1 : 0;
			totalReq += (requirements.RequiredPlayerHaveSupercar && CheckPlayerHaveSupercar(requirements.PlayerHaveSupercer)) ? 1 : 0;
			totalReq += (requirements.RequiredTeamLostTwice && CheckTeamLostTwice(requirements.TeamLostTwice)) ? 1 : 0;
			totalReq += (requirements.RequiredScheduledNationalTeamMatch && CheckScheduledNationalTeamMatch(requirements.ScheduledNationalTeamMatch)) ? 1 : 0;
			totalReq += (requirements.RequiredScheduledClubTeamMatch && CheckScheduledClubTeamMatch(requirements.ScheduledClubTeamMatch)) ? 1 : 0;
			totalReq += (requirements.RequiredScheduledMatchConvocation && CheckScheduledMatchConvocation(requirements.ScheduledMatchConvocation)) ? 1 : 0;
			totalReq += (requirements.RequiredPlayedFirstMatch && CheckPlayedfirstMatch()) ? 1 : 0;
			return totalReq >= requirements.TotalRequirements;
		}

		/// <summary>
		/// The sign of relation picks the direction, and a null contract fails. For example, 40
		/// needs contract relation &gt;= 40, while -30 needs it to be &lt;= 30. A relation of zero
		/// fails in both branches.
		/// </summary>
		public static bool CoachRelation(PlayerContract contract, float relation)
		{
			if(relation >= MATH_CONSTANT.FLOAT_ZERO)
				return contract != null && (relation > MATH_CONSTANT.FLOAT_ZERO && contract.Data.relation >= relation);
			else
				return contract != null && (Mathf.Abs(relation) > MATH_CONSTANT.FLOAT_ZERO && contract.Data.relation <= Mathf.Abs(relation));
		}

		/// <summary>
		/// Uses the same sign convention as CoachRelation, applied to auxiliaryRelation.
		/// </summary>
		public static bool TeamRelation(PlayerContract contract, float relation)
		{
			if(relation >= MATH_CONSTANT.FLOAT_ZERO)
				return contract != null && (relation > MATH_CONSTANT.FLOAT_ZERO && contract.Data.auxiliaryRelation >= relation);
			else
				return contract != null && (Mathf.Abs(relation) > MATH_CONSTANT.FLOAT_ZERO && contract.Data.auxiliaryRelation <= Mathf.Abs(relation));
		}

		/// <summary>
		/// Uses the same sign convention as CoachRelation, applied to auxiliaryRelation2.
		/// </summary>
		public static bool FanRelation(PlayerContract contract, float relation)
		{
			if(relation >= MATH_CONSTANT.FLOAT_ZERO)
				return contract != null && (relation > MATH_CONSTANT.FLOAT_ZERO && contract.Data.auxiliaryRelation2 >= relation);
			else
				return contract != null && (Mathf.Abs(relation) > MATH_CONSTANT.FLOAT_ZERO && contract.Data.auxiliaryRelation2 <= Mathf.Abs(relation));
		}

		public static bool CheckTeamType(Team team, TeamType teamType)
		{
			return team != null && team.Data.Type == teamType;
		}

		/// <summary>
		/// When true, the team must be neither National nor FeederClub. When false, it must be one
		/// of those two types. A null team fails both ways.
		/// </summary>
		public static bool ProfessionalClub(Team team, bool professionalClub)
		{
			if(professionalClub)
				return team != null && team.Data.Type != TeamType.National && team.Data.Type != TeamType.FeederClub;
			else
				return team != null && (team.Data.Type == TeamType.National || team.Data.Type == TeamType.FeederClub);
		}

		public static bool InitialLeagueLevel(Team team, int initialLeagueLevel)
		{
			// Tutorial and Training teams never match, whatever their initial league level.
			return team != null && team.Data.Type != TeamType.Tutorial && team.Data.Type != TeamType.Training && team.InitialLeague.Level == initialLeagueLevel;
		}

		/// <summary>
		/// A positive value is a minimum prestige and a negative value is a maximum. For example,
		/// -3 passes when Prestige &lt;= 3. Zero always fails.
		/// </summary>
		public static bool PlayerPrestige(int prestige)
		{
			if(prestige >= 0)
				return prestige != 0 && (ManagementDataManager.GetInstance().MainPlayer.Prestige >= prestige);
			else
				return prestige != 0 && (ManagementDataManager.GetInstance().MainPlayer.Prestige <= Mathf.Abs(prestige));
		}

		/// <summary>
		/// Uses the same sign convention as PlayerPrestige, applied to the main player's Style.
		/// Zero always fails.
		/// </summary>
		public static bool PlayerLifestyle(int style)
		{
			if(style >= 0)
				return style != 0 && (ManagementDataManager.GetInstance().MainPlayer.Style >= style);
			else
				return style != 0 && (ManagementDataManager.GetInstance().MainPlayer.Style <= Mathf.Abs(style));
		}

		public static bool PlayerIsCaptain(PlayerContract contract)
		{
			return contract != null && contract.Data.captain;
		}

		public static bool PlayerTeamNationality(Team team, bool same)
		{
			// Passes when "same country" equals the requested flag, so false requires the team's
			// country to differ from the player's. A null team fails either way.
			return team != null && (ManagementDataManager.GetInstance().MainPlayer.Data.CountryId == team.Data.CountryId) == same;
		}

		public static bool PlayerItemLevel(ItemType itemType, int level)
		{
			int playerItemLevel = LifeEventsUtils.GetPlayerItemLevel(itemType);
			// Unlike PlayerPrestige, zero is not rejected. A level of 0 takes the ">=" branch and
			// passes for any non-negative item level. A level of -2 passes when the item level is
			// <= 2.
			if(level >= 0)
				return playerItemLevel >= level;
			else
				return playerItemLevel <= Mathf.Abs(level);
		}

		public static bool PlayerHasItemType(ItemType itemType)
		{
			// Passes if the player owns any item of this type, at whatever level.
			return ManagementDataManager.GetInstance().MainPlayer.GetHighestLevelOwnedItem(itemType) != null;
		}

		public static bool EndOfLeague()
		{
			return false;
		}

		public static bool WonLastMatch(bool won)
		{
			EndMatchPlayerConsequences lastMatch = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
			// A homeTeamId.teamId of 0 is treated as no recorded match, which fails for either
			// value of won. Passing false succeeds for any result other than Won, including a
			// draw.
			return lastMatch.homeTeamId.teamId != 0 && (lastMatch.result == TeamMatchResult.Won) == won;
		}

		public static bool LostLastMatch(bool lost)
		{
			EndMatchPlayerConsequences lastMatch = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
			// Passing false succeeds for any recorded result other than Lost.
			return lastMatch.homeTeamId.teamId != 0 && (lastMatch.result == TeamMatchResult.Lost) == lost;
		}

		public static bool WonLastMatchWithInvolvedTeam(bool won, Team involvedTeam)
		{
			EndMatchPlayerConsequences lastMatch = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
			// The last match must have been played for the involved team. If it was played for
			// another team, both true and false fail.
			return lastMatch.homeTeamId.teamId != 0 && involvedTeam != null && lastMatch.teamId == involvedTeam.Data.CompleteId && (lastMatch.result == TeamMatchResult.Won) == won;
		}

		public static bool LostLastMatchWithInvolvedTeam(bool lost, Team involvedTeam)
		{
			EndMatchPlayerConsequences lastMatch = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
			// Same team requirement as WonLastMatchWithInvolvedTeam, but tested against a Lost
			// result.
			return lastMatch.homeTeamId.teamId != 0 && involvedTeam != null && lastMatch.teamId == involvedTeam.Data.CompleteId && (lastMatch.result == TeamMatchResult.Lost) == lost;
		}

		public static bool LastMatchPlayedWithClub(bool playedWithClub)
		{
			EndMatchPlayerConsequences lastMatch = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
			Team team = LifeEventsUtils.GetPlayerClubTeam();
			// Passing false succeeds when the recorded match was played for a team other than the
			// club, such as the national team. It still needs both a recorded match and a club
			// team.
			return lastMatch.homeTeamId.teamId != 0 && team != null && (lastMatch.teamId == team.Data.CompleteId) == playedWithClub;
		}

		public static bool LastMatchPlayedWithNational(bool playedWithNational)
		{
			EndMatchPlayerConsequences lastMatch = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
			Team team = LifeEventsUtils.GetPlayerNationalTeam();
			// Mirrors LastMatchPlayedWithClub, using the player's national team.
			return lastMatch.homeTeamId.teamId != 0 && team != null && (lastMatch.teamId == team.Data.CompleteId) == playedWithNational;
		}

		public static bool LastMatchPlayedWithInvolvedTeam(bool playedWithTeam, Team involvedTeam)
		{
			EndMatchPlayerConsequences lastMatch = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
			// Unlike the won/lost variants, a match played for another team passes when
			// playedWithTeam is false.
			return lastMatch.homeTeamId.teamId != 0 && involvedTeam != null && (lastMatch.teamId == involvedTeam.Data.CompleteId) == playedWithTeam;
		}

		public static bool RandomChance(float chance)
		{
			// Draws from the range 0 to 1 on every call. A chance of 0.25 passes about a quarter
			// of the time, 1 or more always passes, and a negative chance never passes.
			return UnityEngine.Random.Range(0f, 1f) <= chance;
		}

		public static bool CurrentFsmState(string[] states)
		{
			// Each configured state name is hashed with GetHashCode and compared with the FSM's
			// current state hash. An empty array returns false.
			for(int i = 0; i < states.Length; i++)
			{
				if(FSM.Instance.CurrentStateHash == states[i].GetHashCode())
					return true;
			}

			return false;
		}

		public static bool CheckNewContractsAvailable(bool contractsAvailable)
		{
			// The notification bar stores a bool per content, keyed by the hash of the content
			// name.
			int contracts_key = "PageContinueMenuContractContent".GetHashCode();
			// A null dictionary or a missing key counts as "no new contracts", so requesting false
			// passes in that case.
			return (GameLogic.NotificationBarEventsListener.notificationBarHome != null && GameLogic.NotificationBarEventsListener.notificationBarHome.ContainsKey(contracts_key) && GameLogic.NotificationBarEventsListener.notificationBarHome[contracts_key]) == contractsAvailable;
		}

		public static bool CheckNewSponsorsAvailable(bool sponsorsAvailable)
		{
			int sponsors_key = "PageSponsorContent".GetHashCode();

			// Same lookup as for contracts. Missing data counts as no new sponsors.
			return (GameLogic.NotificationBarEventsListener.notificationBarHome != null && GameLogic.NotificationBarEventsListener.notificationBarHome.ContainsKey(sponsors_key) && GameLogic.NotificationBarEventsListener.notificationBarHome[sponsors_key]) == sponsorsAvailable;
		}

		public static bool CheckPlayerLevel(int playerLevel)
		{
			if(LifeEventsUtils.GetPlayerLevel() >= playerLevel)
				return true;

			return false;
		}

		/// <summary>
		/// A positive value is a minimum energy. Zero or a negative value is a strict maximum of
		/// its absolute value. For example, -20 passes when energy &lt; 20, and 0 passes only when
		/// energy is below 0.
		/// </summary>
		public static bool CheckPlayerEnergy(float playerEnergy)
		{
			if(playerEnergy > 0)
				return LifeEventsUtils.GetPlayerEnergy() >= playerEnergy;

			return LifeEventsUtils.GetPlayerEnergy()  < playerEnergy*-1f;
		}

		public static bool MenuContent(int contentId)
		{
			// Passes if contentId is among the menu contents currently reported as active.
			int[] activeMenuContents = UIController.Menu.GetActiveMenuContents();
			for(int i = 0; i < activeMenuContents.Length; i++)
			{
				if(activeMenuContents[i] == contentId)
					return true;
			}

			return false;
		}

		public static bool LocalPrefExists(string localPrefName)
		{
			return PlayerPrefs.HasKey(localPrefName);
		}

		public static bool CacheKeyExists(string cacheKeyName)
		{
			return LifeEventsCache.KeyExists(cacheKeyName);
		}

		/// <summary>
		/// Each name is looked up under the "current_" and "required_" prefixes in LifeEventsCache.
		/// A null or empty array passes.
		/// </summary>
		public static bool UpdatedTimestamps(string[] timestamps)
		{
			if(timestamps != null)
			{
				for(int i = 0; i < timestamps.Length; i++)
				{
					object current_timestamp = LifeEventsCache.GetKey("current_" + timestamps[i]);
					object required_timestamp = LifeEventsCache.GetKey("required_" + timestamps[i]);

					// A name with no required value is ignored. When a required value exists, a
					// missing current value fails, and so does a smaller one. For example,
					// required 5 and current 3 fails, while current 5 passes. Both values are cast
					// to int, so they must be stored as ints.
					if(required_timestamp != null)
					{
						if(current_timestamp == null) return false;
						if((int)current_timestamp < (int)required_timestamp) return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Every storyline's saved PlayerPrefs value must equal the expected progress. An empty
		/// dictionary passes.
		/// </summary>
		public static bool CheckStorylineProgressAt(Dictionary<string, int> storylineProgress)
		{
			bool validProgress = true;

			foreach (KeyValuePair<string, int> item in storylineProgress)
			{
				string storyline = item.Key;
				int progress = item.Value;

				if(PlayerPrefs.HasKey(storyline))
				{
					int storage_selected_progress = PlayerPrefs.GetInt(storyline);
					if(storage_selected_progress != progress)
					{
						validProgress = false;
						break;
					}
				} else if(progress > 0)
				{
					validProgress = false;
					break;
				}
			}

			return validProgress;
		}

		/// <summary>
		/// Every saved storyline must be at or beyond the given progress. A storyline that was
		/// never saved does not block the check. Each storyline name is written to the Unity log as
		/// it is checked.
		/// </summary>
		public static bool CheckStorylineProgressAfter(Dictionary<string, int> storylineProgress)
		{
			bool validProgress = true;

			foreach (KeyValuePair<string, int> item in storylineProgress)
			{
				string storyline = item.Key;

				int progress = item.Value;

				Debug.Log("LifeEventsCheck.CheckStorylineProgressAfter: " + storyline);

				if(PlayerPrefs.HasKey(storyline))
				{
					int storage_selected_progress = PlayerPrefs.GetInt(storyline);
					if(storage_selected_progress < progress)
					{
						validProgress = false;
						break;
					}
				}
			}

			return validProgress;
		}

		/// <summary>
		/// Every saved storyline must still be below the given progress. For example, saved 4 fails
		/// against 4 and passes against 5. A storyline that was never saved does not block the
		/// check.
		/// </summary>
		public static bool CheckStorylineProgressBefore(Dictionary<string, int> storylineProgress)
		{
			bool validProgress = true;

			foreach (KeyValuePair<string, int> item in storylineProgress)
			{
				string storyline = item.Key;
				int progress = item.Value;

				if(PlayerPrefs.HasKey(storyline))
				{
					int storage_selected_progress = PlayerPrefs.GetInt(storyline);
					if(storage_selected_progress >= progress)
					{
						validProgress = false;
						break;
					}
				}
			}

			return validProgress;
		}

		public static bool CheckTutorialMatchStep(int step)
		{
			// Fails when the tutorial program index has not been cached.
			return LifeEventsCache.KeyExists("tutorial_match_program_index") ? (int) LifeEventsCache.GetKey("tutorial_match_program_index") == step : false;
		}

		public static bool CheckTutorialMatchTag(string tag)
		{
			// Fails when no tutorial tag has been cached.
			return LifeEventsCache.KeyExists("tutorial_match_program_tag") ? (string) LifeEventsCache.GetKey("tutorial_match_program_tag") == tag : false;
		}

		public static bool CheckTutorialMatchValidOutcome(bool validOutcome)
		{
			// A missing outcome list makes valid false. A missing last outcome defaults to 0, so
			// it still matches a list that contains 0.
			int[] required_outcome = LifeEventsCache.KeyExists("tutorial_match_program_required_outcome") ? (int[]) LifeEventsCache.GetKey("tutorial_match_program_required_outcome") : null;
			int last_action_outcome = LifeEventsCache.KeyExists("tutorial_match_last_action_outcome") ? (int) LifeEventsCache.GetKey("tutorial_match_last_action_outcome") : 0;

			bool valid = false;

			if(required_outcome != null)
			{
				for(int i = 0; i < required_outcome.Length; i++)
				{
					if(required_outcome[i] == last_action_outcome)
						valid = true;
				}
			}

			// Returns whether the match result equals the requested flag, so passing false
			// succeeds when the last outcome is not in the required list.
			return valid == validOutcome;
		}

		public static bool CheckTutorialMatchId(int id)
		{
			// A tutorial must be scheduled and its id must equal the given id.
			return ScheduledTutorial.Instance.IsTutorialScheduled && ScheduledTutorial.Instance.Tutorial.id == id;
		}

		public static bool CheckConvocationStatus(bool checkStatus, TeamType teamType)
		{
			// Unlike the comparison-style checks, a false argument always fails here; it does not
			// test for "not convocated". IsWindPresent, CheckPlayerInjuryStatus,
			// CheckPlayerHaveSupercar and CheckTeamLostTwice follow the same pattern.
			return checkStatus && LifeEventsUtils.IsPlayerConvocated(teamType);
		}

		public static bool PlayerIsMatchMan()
		{
			return LifeEventsUtils.IsPlayerMatchMan();
		}

		public static bool IsPlayerGoodInMatch(float performance)
		{
			return LifeEventsUtils.PlayerPerformance(performance);
		}

		public static bool IsWindPresent(bool requiredWind)
		{
			return requiredWind && LifeEventsUtils.IsWindEnabled();
		}

		public static bool CheckPlayerInjuryStatus(bool injuryStatus)
		{
			return injuryStatus && LifeEventsUtils.IsPlayerInjuried();
		}

		public static bool CheckPlayerHaveSupercar(bool haveSupercar)
		{
			return haveSupercar && LifeEventsUtils.HavePlayerSuperCar();
		}

		public static bool CheckTeamLostTwice(bool lostTwice)
		{
			return lostTwice && LifeEventsUtils.LostTwiceConsecutiveOrMore();
		}

		public static bool CheckScheduledNationalTeamMatch(bool scheduled)
		{
			Team team = LifeEventsUtils.GetPlayerNationalTeam();
			// Compares the team the main player plays in during the active match with the player's
			// national team. Passing false succeeds when the player is in a different team. A
			// missing national team fails either way.
			return team != null && (MatchPlayer.GetInstance().ActiveMatchInPlay.TeamPlayerPlaysIn(ManagementDataManager.GetInstance().MainPlayer).Team.Data.CompleteId == team.Data.CompleteId) == scheduled;
		}

		public static bool CheckScheduledClubTeamMatch(bool scheduled)
		{
			Team team = LifeEventsUtils.GetPlayerClubTeam();
			// Same comparison as CheckScheduledNationalTeamMatch, against the player's club team.
			return team != null && (MatchPlayer.GetInstance().ActiveMatchInPlay.TeamPlayerPlaysIn(ManagementDataManager.GetInstance().MainPlayer).Team.Data.CompleteId == team.Data.CompleteId) == scheduled;
		}

		public static bool CheckScheduledMatchConvocation(bool convocation)
		{
			// Passes when whether the player is called up for any team in the active match equals
			// the requested flag.
			return (MatchPlayer.GetInstance().ActiveMatchInPlay.TeamPlayerIsConvocatedIn(ManagementDataManager.GetInstance().MainPlayer) != null) == convocation;
		}
			
		public static bool CheckPlayedfirstMatch()
		{
			List<PlayerInTeamYearStatistics> yearwiseCareerInfo = ManagementDataManager.GetInstance().MainPlayer.Data.GetClubYearStatistics(1);
			// Passes only when the first entry of the club year statistics exists and records at
			// least one cap.
			return yearwiseCareerInfo.Count > 0 && yearwiseCareerInfo[0].caps > 0;
		}
		
	}
}
