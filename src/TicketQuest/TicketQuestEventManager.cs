/*
 * Keeps a single lazily created manager that decides when a ticket quest is offered and which one.
 * A countdown of completed matches is loaded from and saved to PlayerPrefs and decremented by the
 * main player's OnCompletedMatch handler once Initialize subscribes it. CanGenerateTicketQuest
 * raises a flag when the count is exactly zero. GenerateTicketQuest then draws a random entry from
 * the pool for the player's level band, built once in the constructor, and keeps it as the current
 * quest. The text getters read that quest, and AddReward pays out and clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using FootballManagement;
using GameLogic;

namespace TicketQuest
{

	public class TicketQuestEventManager : SmLoader, SmSaver, LoaderAndSaver
	{
		/// <summary>
		/// Builds all four difficulty pools once. Being private, instances come only from
		/// GetInstance.
		/// </summary>
		private TicketQuestEventManager()
		{
			CreateQuests(out quests);
		}

		/// <summary>
		/// Static reference to the single instance, set on the first GetInstance call.
		/// </summary>
		private static TicketQuestEventManager ticketEvent = null;
		
		/// <summary>
		/// Written only by CanGenerateTicketQuest and read by HasGenerateTicketQuest, so it holds
		/// the last check's result. It is not saved by DoSave.
		/// </summary>
		private bool hasGeneratedQuest = false;
		/// <summary>
		/// Matches remaining before a quest can be offered. Each completed match lowers it by one,
		/// zero means a quest may be generated, and falling to -1 triggers a redraw.
		/// </summary>
		private int ticketEventMatchFrequency = 0;
		
		/// <summary>
		/// Guards Initialize so handlers are subscribed at most once.
		/// </summary>
		private bool isInitialize = false;
		/// <summary>
		/// One composite per difficulty, filled in CreateQuests and drawn from for the life of the
		/// manager.
		/// </summary>
		private Dictionary<QUEST_DIFFICULTY, TicketQuestComposite> quests;
		/// <summary>
		/// Null until GenerateTicketQuest picks a quest, and null again after AddReward.
		/// </summary>
		private ITicketQuest currentQuest = null;
		
		
		public ITicketQuest CurrentQuest {get { return currentQuest; }}
		
		/// <summary>
		/// Localized giver name cached for the current quest. Cleared by ResetQuestGiverName.
		/// </summary>
		private string questGiverName = string.Empty;
		
		/// <summary>
		/// Label keys, not display text. QuestGiverName localizes the one drawn.
		/// </summary>
		private string[] giverNamesKey = new string[]{"QuestCoachKey","QuestPresidentKey","QuestSponsorKey"};
		
		/// <summary>
		/// Bounds for the int overload of Random.Range, whose upper bound is exclusive, so a new
		/// countdown is 2, 3 or 4.
		/// </summary>
		private int minMatchToPlay = 2;
		private int maxMatchToPlay = 5;
		
		
		/// <summary>
		/// Runs when the main player is replaced. It attaches the match handler to the new player,
		/// which Register skips when no player exists yet, and starts a fresh countdown.
		/// </summary>
		private void HandleOnMainPlayerChange()
		{
			ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
			ResetTicketEventCounter();
		}
		
		private void HandleOnCompletedMatch (MatchSimulationType simulationType, Match match)
		{
			// Predecrement keeps zero for exactly one completed match. Starting from 2: one match
			// gives 1, the next gives 0 (a quest is possible), and the next gives -1, which is
			// redrawn to 2..4.
			if (--ticketEventMatchFrequency <= -1)
			{
				ResetTicketEventCounter();
			}
		}
		
		
		private void ResetTicketEventCounter()
		{
			ticketEventMatchFrequency = UnityEngine.Random.Range(minMatchToPlay,maxMatchToPlay);
		}
		
	
		
		/// <summary>
		/// Requires a current quest. Tickets are granted only when the result check passes, but the
		/// quest and giver name are cleared either way, so the next GenerateTicketQuest draws a new
		/// quest.
		/// </summary>
		public void AddReward()
		{
			if (currentQuest.CheckQuestResult())
			{
				int reward = currentQuest.GetTicketReward();
				// The ticket consumable is looked up by the hash code of its name string.
				ConsumableData consumableData = GameInfo.GetConsumable("eventTicket".GetHashCode() );
				GameInfo.AddConsumable(consumableData,reward);	
			}
			
			currentQuest = null;
			ResetQuestGiverName();
		}
		
		
		
		//
		// METHODS
		//
		
		public static TicketQuestEventManager GetInstance()
		{
			// The first call constructs the manager and all quest pools. Later calls return the
			// same object.
			if( ticketEvent == null )
			{
				ticketEvent = new TicketQuestEventManager();
			}
			
			return ticketEvent;
		}
		
		
		public void Initialize()
		{
			// Later calls do nothing, so handlers are attached only once.
			if( isInitialize == false )
			{
				isInitialize = true;
				Register();
			}
		}
		
		
		public bool CanGenerateTicketQuest()
		{
			// Recomputed from the counter on every call, so each check between the match that
			// reaches zero and the next completed match returns true.
			hasGeneratedQuest = ( ticketEventMatchFrequency == 0 );
			
			return hasGeneratedQuest;
		}
		
		
		public bool HasGenerateTicketQuest()
		{
			// Returns the stored flag without looking at the counter.
			return hasGeneratedQuest;
		}
		
		
		public bool QuestSuccess()
		{
			// With no quest drawn, this reports failure rather than calling into a null quest.
			if (currentQuest == null) return false;
			
			return currentQuest.CheckQuestResult();
		}
		
		
		public ITicketQuest GenerateTicketQuest()
		{
			// Draws only when nothing is current, so repeated calls before AddReward return the
			// same quest.
			if (currentQuest == null) ChooseQuest(ref quests, ref currentQuest);
			
			return currentQuest;
		}
		
		
		//
		// PRIVATE METHODS
		//
		
		private void Register()
		{
			// With no main player yet, only the change event is subscribed.
			// HandleOnMainPlayerChange attaches the match handler later.
			if (ManagementDataManager.GetInstance().MainPlayer != null)
			ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
			
			ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
		}
		
		public void DoLoad()
		{
			// With no saved value, a count in 2..4 is drawn as in ResetTicketEventCounter.
			// Otherwise the saved count resumes as it was, zero included.
			if (!UnityEngine.PlayerPrefs.HasKey("saveMatchTicketOfferRemain")){
				ticketEventMatchFrequency = UnityEngine.Random.Range(minMatchToPlay,maxMatchToPlay);
			} else {
				ticketEventMatchFrequency = UnityEngine.PlayerPrefs.GetInt ("saveMatchTicketOfferRemain");
			}
		}
		
		public void DoSave(string s)
		{
			// Only the countdown is stored. The current quest and the generated flag are not part
			// of the save.
			UnityEngine.PlayerPrefs.SetInt("saveMatchTicketOfferRemain", ticketEventMatchFrequency);
		}
		
		

		//
		// QUESTS
		//
		
		private void CreateQuests(out Dictionary<QUEST_DIFFICULTY, TicketQuestComposite> quests)
		{
			// Each difficulty gets one pool with nine AddQuest calls: six single-quest composites
			// (assist, assist distance, goal, pass, and two more assist distance), two composites
			// pairing an assist or goal quest with passes, and one three-part composite.
			quests = new Dictionary<QUEST_DIFFICULTY, TicketQuestComposite>();
			
			TicketQuestComposite qa = new TicketQuestComposite();
			qa.AddQuest( new QuestAssist(minAssist:1,reward:1,questIcon:"TicketQuestAssistSubtitle") );
			TicketQuestComposite qd = new TicketQuestComposite();
			qd.AddQuest( new QuestAssisDistance(length:9,minAssist:1,reward:1,questIcon:"TicketQuestAssistDistanceSubtitle") );
			TicketQuestComposite qg = new TicketQuestComposite();
			qg.AddQuest( new QuestGoal(minGoals:1,reward:1,questIcon:"TicketQuestGoalSubtitle") );
			TicketQuestComposite qp = new TicketQuestComposite();
			qp.AddQuest(new QuestPass(minPasses:3,reward:1,questIcon:"TicketQuestPassesSubtitle"));
			
			//Composite Assist & Pass V
			TicketQuestComposite ca_p = new TicketQuestComposite();
			ca_p.AddQuest( new QuestAssist(minAssist:1,reward:1,questIcon:"TicketQuestAssistSubtitle") );
			ca_p.AddQuest(new QuestPass(minPasses:1,reward:1,questIcon:"TicketQuestPassesSubtitle"));
			//Composite Goal & Pass V
			TicketQuestComposite cg_p = new TicketQuestComposite();
			cg_p.AddQuest( new QuestGoal(minGoals:1,reward:1,questIcon:"TicketQuestGoalSubtitle") );
			cg_p.AddQuest(new QuestPass(minPasses:1,reward:1,questIcon:"TicketQuestPassesSubtitle"));
			
			TicketQuestComposite qa2 = new TicketQuestComposite();
			qa2.AddQuest( new QuestAssisDistance(length:13,minAssist:1,reward:2,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			TicketQuestComposite qd2 = new TicketQuestComposite();
			qd2.AddQuest( new QuestAssisDistance(length:9,minAssist:3,reward:3,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
					
		
			TicketQuestComposite composite = new TicketQuestComposite();
			
			composite.AddQuest(qa);
			composite.AddQuest(qd);
			composite.AddQuest(qg);
			composite.AddQuest(qp);
			composite.AddQuest(ca_p);	
			composite.AddQuest(cg_p);
			composite.AddQuest(qa2);	
			composite.AddQuest(qd2);
			
			// EASY EPIC
			TicketQuestComposite epicComposite = new TicketQuestComposite();
			epicComposite.AddQuest( new QuestAssisDistance(length:9,minAssist:1,reward:1,questIcon:"TicketQuestAssistDistanceSubtitle") );
			epicComposite.AddQuest( new QuestGoal(minGoals:1,reward:1,questIcon:"TicketQuestGoalSubtitle") );
			epicComposite.AddQuest(new QuestPass(minPasses:1,reward:1,questIcon:"TicketQuestPassesSubtitle"));
		
			
			// The three-part composite goes in as a single pool entry, drawable like the other
			// eight.
			composite.AddQuest(epicComposite);
			
			// Each difficulty key is added once. Dictionary.Add throws on a repeated key.
			quests.Add(QUEST_DIFFICULTY.EASY, composite);

			
			// MEDIUM QUESTS
			
			
			TicketQuestComposite qa3 = new TicketQuestComposite();
			qa3.AddQuest( new QuestAssist(minAssist:2,reward:2,questIcon:"TicketQuestAssistSubtitle") );
			
			TicketQuestComposite qd3 = new TicketQuestComposite();
			qd3.AddQuest( new QuestAssisDistance(length:15,minAssist:2,reward:1,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			TicketQuestComposite qg2 = new TicketQuestComposite();
			qg2.AddQuest( new QuestGoal(minGoals:2,reward:2,questIcon:"TicketQuestGoalSubtitle") );
			TicketQuestComposite qp3 = new TicketQuestComposite();
			qp3.AddQuest( new QuestPass(minPasses:3,reward:2,
				questIcon:"TicketQuestPassesSubtitle") );
			
			//Composite Assist & Pass VI
			TicketQuestComposite ca_p2 = new TicketQuestComposite();
			ca_p2.AddQuest( new QuestAssist(minAssist:1,reward:1,questIcon:"TicketQuestAssistSubtitle") );
			ca_p2.AddQuest(new QuestPass(minPasses:3,reward:2,questIcon:"TicketQuestPassesSubtitle"));
			//Composite Goal & Pass VI
			TicketQuestComposite cg_p2 = new TicketQuestComposite();
			cg_p2.AddQuest( new QuestGoal(minGoals:1,reward:1,questIcon:"TicketQuestGoalSubtitle") );
			cg_p2.AddQuest(new QuestPass(minPasses:2,reward:1,questIcon:"TicketQuestPassesSubtitle"));
		
			
			TicketQuestComposite qa4 = new TicketQuestComposite();
			qa4.AddQuest( new QuestAssisDistance(length:16,minAssist:1,reward:2,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			TicketQuestComposite qd4 = new TicketQuestComposite();
			qd4.AddQuest( new QuestAssisDistance(length:20,minAssist:1,reward:3,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			
			
			TicketQuestComposite composite2 = new TicketQuestComposite();
			
			composite2.AddQuest(qa3);
			composite2.AddQuest(qd3);
			composite2.AddQuest(qg2);
			composite2.AddQuest(qp3);
			composite2.AddQuest(ca_p2);	
			composite2.AddQuest(cg_p2);
			composite2.AddQuest(qa4);	
			composite2.AddQuest(qd4);
			
			// MEDIUM EPIC
			
			TicketQuestComposite epicComposite2 = new TicketQuestComposite();
			
			epicComposite2.AddQuest( new QuestAssisDistance(length:15,minAssist:1,reward:1,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			epicComposite2.AddQuest( new QuestGoal(minGoals:1,reward:2,questIcon:"TicketQuestGoalSubtitle") );
			epicComposite2.AddQuest(new QuestPass(minPasses:1,reward:1,questIcon:"TicketQuestPassesSubtitle"));
		
			
			composite2.AddQuest(epicComposite2);
			
			quests.Add(QUEST_DIFFICULTY.MEDIUM, composite2);
			
			// HARD QUESTS
			
			
			TicketQuestComposite qa5 = new TicketQuestComposite();
			qa5.AddQuest( new QuestAssist(minAssist:2,reward:3,
				questIcon:"TicketQuestAssistSubtitle") );
			
			TicketQuestComposite qd5 = new TicketQuestComposite();
			qd5.AddQuest( new QuestAssisDistance(length:20,minAssist:2,reward:3,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			TicketQuestComposite qg3 = new TicketQuestComposite();
			qg3.AddQuest( new QuestGoal(minGoals:3,reward:3,questIcon:"TicketQuestGoalSubtitle") );
			TicketQuestComposite qp5 = new TicketQuestComposite();
			qp5.AddQuest( new QuestPass(minPasses:4,reward:4,
				questIcon:"TicketQuestPassesSubtitle") );
			
			//Composite Assist & Pass VII
			TicketQuestComposite ca_p3 = new TicketQuestComposite();
			ca_p3.AddQuest( new QuestAssist(minAssist:2,reward:2,questIcon:"TicketQuestAssistSubtitle") );
			ca_p3.AddQuest(new QuestPass(minPasses:2,reward:2,questIcon:"TicketQuestPassesSubtitle"));
			//Composite Goal & Pass VII
			TicketQuestComposite cg_p3 = new TicketQuestComposite();
			cg_p3.AddQuest( new QuestGoal(minGoals:2,reward:2,questIcon:"TicketQuestGoalSubtitle") );
			cg_p3.AddQuest(new QuestPass(minPasses:2,reward:1,questIcon:"TicketQuestPassesSubtitle"));
		
			
			TicketQuestComposite qa6 = new TicketQuestComposite();
			qa6.AddQuest( new QuestAssisDistance(length:27,minAssist:1,reward:2,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			TicketQuestComposite qd6 = new TicketQuestComposite();
			qd6.AddQuest( new QuestAssisDistance(length:30,minAssist:1,reward:4,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			
			
			TicketQuestComposite composite3 = new TicketQuestComposite();
			
			composite3.AddQuest(qa5);
			composite3.AddQuest(qd5);
			composite3.AddQuest(qg3);
			composite3.AddQuest(qp5);
			composite3.AddQuest(ca_p3);	
			composite3.AddQuest(cg_p3);
			composite3.AddQuest(qa6);	
			composite3.AddQuest(qd6);
			
			// HARD  EPIC
			
			TicketQuestComposite epicComposite3 = new TicketQuestComposite();
			
			epicComposite3.AddQuest( new QuestAssisDistance(length:20,minAssist:1,reward:1,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			epicComposite3.AddQuest( new QuestGoal(minGoals:1,reward:2,questIcon:"TicketQuestGoalSubtitle") );
			epicComposite3.AddQuest(new QuestPass(minPasses:2,reward:2,questIcon:"TicketQuestPassesSubtitle"));
		
			
			composite3.AddQuest(epicComposite3);
			
			quests.Add(QUEST_DIFFICULTY.HARD, composite3);
			
			// VERY HARD QUESTS
			
			
			TicketQuestComposite qa7 = new TicketQuestComposite();
			qa7.AddQuest( new QuestAssist(minAssist:3,reward:6,
				questIcon:"TicketQuestAssistSubtitle") );
			
			TicketQuestComposite qd7 = new TicketQuestComposite();
			qd7.AddQuest( new QuestAssisDistance(length:30,minAssist:1,reward:4,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			TicketQuestComposite qg4 = new TicketQuestComposite();
			qg4.AddQuest( new QuestGoal(minGoals:3,reward:6,questIcon:"TicketQuestGoalSubtitle") );
			TicketQuestComposite qp7 = new TicketQuestComposite();
			qp7.AddQuest( new QuestPass(minPasses:6,reward:5,
				questIcon:"TicketQuestPassesSubtitle") );
			
			//Composite Assist & Pass VIII
			TicketQuestComposite ca_p4 = new TicketQuestComposite();
			ca_p4.AddQuest( new QuestAssist(minAssist:2,reward:2,questIcon:"TicketQuestAssistSubtitle") );
			ca_p4.AddQuest(new QuestPass(minPasses:3,reward:5,questIcon:"TicketQuestPassesSubtitle"));
			//Composite Goal & Pass VIII
			TicketQuestComposite cg_p4 = new TicketQuestComposite();
			cg_p4.AddQuest( new QuestGoal(minGoals:2,reward:2,questIcon:"TicketQuestGoalSubtitle") );
			cg_p4.AddQuest(new QuestPass(minPasses:3,reward:4,questIcon:"TicketQuestPassesSubtitle"));
		
			
			TicketQuestComposite qa8 = new TicketQuestComposite();
			qa8.AddQuest( new QuestAssisDistance(length:35,minAssist:1,reward:5,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			TicketQuestComposite qd8 = new TicketQuestComposite();
			qd8.AddQuest( new QuestAssisDistance(length:40,minAssist:1,reward:10,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			
			
			TicketQuestComposite composite4 = new TicketQuestComposite();
			
			composite4.AddQuest(qa7);
			composite4.AddQuest(qd7);
			composite4.AddQuest(qg4);
			composite4.AddQuest(qp7);
			composite4.AddQuest(ca_p4);	
			composite4.AddQuest(cg_p4);
			composite4.AddQuest(qa8);	
			composite4.AddQuest(qd8);
			
			// VERY HARD EPIC
			
			TicketQuestComposite epicComposite4 = new TicketQuestComposite();
			
			epicComposite4.AddQuest( new QuestAssisDistance(length:20,minAssist:1,reward:1,
				questIcon:"TicketQuestAssistDistanceSubtitle") );
			epicComposite4.AddQuest( new QuestGoal(minGoals:1,reward:2,questIcon:"TicketQuestGoalSubtitle") );
			epicComposite4.AddQuest(new QuestPass(minPasses:3,reward:4,questIcon:"TicketQuestPassesSubtitle"));
			
			
			composite4.AddQuest(epicComposite4);
			
			
			quests.Add(QUEST_DIFFICULTY.VERY_HARD, composite4);

			
		}
		
		
		
		/// <summary>
		/// Writes the drawn entry through the ref parameter, so the caller's field is set in place.
		/// </summary>
		private void ChooseQuest(ref Dictionary<QUEST_DIFFICULTY, TicketQuestComposite> iquests, ref ITicketQuest iquest)
		{
			QUEST_DIFFICULTY currentDifficulty = GetCurrentDifficulty();
			
			// The indexer throws for an absent key, but every value GetCurrentDifficulty can
			// return is added in CreateQuests.
			ITicketQuest questPool = iquests[currentDifficulty];
			
			// The int Random.Range excludes its upper bound, so i runs from 0 to GetCount() minus
			// one.
			int i = UnityEngine.Random.Range(0,questPool.GetCount());
			
			iquest = questPool.GetQuest(i);
		}
		
		private QUEST_DIFFICULTY GetCurrentDifficulty()
		{
			// Level bands are 0–14 EASY, 15–24 MEDIUM, 25–39 HARD, and anything else VERY_HARD,
			// including negative levels. For example, 24 gives MEDIUM, 25 gives HARD and 40 gives
			// VERY_HARD.
			int currentLevel = ManagementDataManager.GetInstance().MainPlayer.Data.Stats.Level;
			if (currentLevel >= 0 && currentLevel < 15) return QUEST_DIFFICULTY.EASY;
			if (currentLevel >= 15 && currentLevel < 25) return QUEST_DIFFICULTY.MEDIUM;
			if (currentLevel >= 25 && currentLevel < 40) return QUEST_DIFFICULTY.HARD;
			return QUEST_DIFFICULTY.VERY_HARD;
		}


		public string GetCurrentQuestTitle()
		{
			string str = string.Empty;
			
			// With no current quest the title is the empty string.
			if (currentQuest != null)
			{
				// The title comes from the first sub-entry, which must be a TicketQuestBase or the
				// cast throws.
				TicketQuestBase firstQuest = (TicketQuestBase) currentQuest.GetQuest(0);
				
				str = firstQuest.GetQuestTitle();
			}
				
			return str;
		}
		
		private string QuestGiverName()
		{
			// The giver is drawn and localized once, then reused until AddReward resets it, so
			// every description of one quest names the same giver.
			if (questGiverName == string.Empty)
			{
				questGiverName = LanguageLabelManager.Instance().GetText(GenerateQuestGiverName());
			}
			
			return questGiverName;
		}
		
		
		private void ResetQuestGiverName()
		{
			questGiverName = string.Empty;
		}
		
		
		private string GenerateQuestGiverName()
		{
			// Range(0, 3) yields 0, 1 or 2, which covers every index of the key array.
			int i = UnityEngine.Random.Range(0,giverNamesKey.Length);
			
			return giverNamesKey[i];
		}

		public string GetCurrentQuestDescription()
		{
			string str = string.Empty;
			
			if (currentQuest != null)
			{
				
				str = LanguageLabelManager.Instance().GetText("TicketQuestPretestTitle") + QuestGiverName();
			
				string description = currentQuest.GetQuestDescription();
				int reward = currentQuest.GetTicketReward();
				
				
				// Only the prefix, label plus giver name, is searched. The description is appended
				// afterwards, so a "<ticketQuestNum>" inside it stays as written.
				str = str.Replace("<ticketQuestNum>",reward.ToString());
				
				
				str += description;
				
			}
			
			return str;
		}
		
		public string GetCurrentQuestDescriptionEnd()
		{
			string str = string.Empty;
			
			// Needs a current quest. It must be called before AddReward sets currentQuest to null.
			bool succ = currentQuest.CheckQuestResult();
			int reward = currentQuest.GetTicketReward();
			
			if (succ)
			{
				str = LanguageLabelManager.Instance().GetText("TicketQuestSuccess");
			}
			else
			{
				str = LanguageLabelManager.Instance().GetText("TicketQuestFailed");
			}
			
			str = str.Replace("<ticketQuestReward>",reward.ToString());
			
			// The failure description is appended for both outcomes, not only on failure.
			str = str + "\n" + currentQuest.GetQuestDescriptionFailure();
			
			return str;
		}
		
		/// <summary>
		/// Only runs once the instance is unreachable, which the static ticketEvent reference
		/// prevents while it is set.
		/// </summary>
		~TicketQuestEventManager()
		{
			quests.Clear();
			quests = null;
		}
		
	}

}
