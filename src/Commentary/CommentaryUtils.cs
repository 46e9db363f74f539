/*
 * Callers share one instance through GetInstance, which builds it on first use. The constructor
 * fills the lookup tables, then reads the two JSON resources into one PhaseToOutcome per phase,
 * keyed by the hash of the phase id string. Callers set tag values through the ParserRep_ methods,
 * and the Parser keeps them. The tables turn simulator statuses and outcome ids into phase names,
 * event kinds, icons and effects.
 */
using System.Collections.Generic;
using UnityEngine;
using Analyzer;
using StaticConf;
using Outcome = MatchSimulator.StaticConf.ID.Outcome;

namespace Commentary
{
	/// <summary>
	/// Shared commentary data, loaded on first use: the sentences of each simulator phase and
	/// outcome (Resources Commentary/PhaseOutcomeTOCommentary names the sentence ids, and
	/// Commentary/Languages/Commentary_&lt;language&gt; holds the sentences, English when the
	/// system language has none), the parser that fills the sentences' tags, and the tables that
	/// turn match statuses and outcomes into commentary events.
	/// </summary>
	public class CommentaryUtils
	{
		public class MatchEvent
		{
			public enum Enumer
			{
				NoEvent,
				Goal,
				Assist,
				YellowCard,
				RedCard,
				Injury,
				HumanInjured,
				SubIn,
				SubOut
			}
		}

		/// <summary>
		/// Set by the first GetInstance call and never cleared, so every caller shares the same
		/// tables, sentences and parser state.
		/// </summary>
		private static CommentaryUtils instance;

		/// <summary>
		/// Keys are string.GetHashCode of the phase id from the ids file, so a lookup must hash the
		/// same phase id string.
		/// </summary>
		public Dictionary<int, PhaseToOutcome> sentences { get; private set; }
		/// <summary>
		/// The parser keeps each tag's last value, so a tag not set again before the next sentence
		/// is filled with the previous value.
		/// </summary>
		public Parser Pars { get; private set; }
		public Dictionary<int, string> MatchStatus { get; private set; }
		public Dictionary<int, MatchEvent.Enumer> OutcomeToEnum { get; private set; }
		public Dictionary<MatchEvent.Enumer, FXParam> WithFX { get; private set; }
		public Dictionary<MatchEvent.Enumer, string> IconName { get; private set; }

		public static CommentaryUtils GetInstance()
		{
			if(instance == null) {
				instance = new CommentaryUtils();
			}
			return instance;
		}

		private CommentaryUtils()
		{
			Pars = new Parser();

			// Each status is said with the sentences of the phase named like it.
			MatchStatus = new Dictionary<int, string>() {
				{ StaticConf.MatchStatus.warm_up, "warm_up" },
				{ StaticConf.MatchStatus.regular_time, "regular_time" },
				{ StaticConf.MatchStatus.regular_pause, "regular_pause" },
				{ StaticConf.MatchStatus.warm_up_regular_extra_time, "warm_up_regular_extra_time" },
				{ StaticConf.MatchStatus.extra_time, "extra_time" },
				{ StaticConf.MatchStatus.extended_pause, "extended_pause" },
				{ StaticConf.MatchStatus.warm_up_extended_extra_time, "warm_up_extended_extra_time" },
				{ StaticConf.MatchStatus.penalties, "penalties" },
				{ StaticConf.MatchStatus.final_time, "final_time" }
			};

			// An outcome id missing from this table has no commentary event.
			OutcomeToEnum = new Dictionary<int, MatchEvent.Enumer>() {
				{ Outcome.goal, MatchEvent.Enumer.Goal },
				{ Outcome.assist, MatchEvent.Enumer.Assist },
				{ Outcome.yellow_card, MatchEvent.Enumer.YellowCard },
				{ Outcome.red_card, MatchEvent.Enumer.RedCard },
				{ Outcome.injury, MatchEvent.Enumer.Injury }
			};

			// Only a goal flashes in the commentary list.
			WithFX = new Dictionary<MatchEvent.Enumer, FXParam>() {
				{ MatchEvent.Enumer.Goal, new FXParam() { intervalBetweenFXs = 0.25f, lifetime = 2f } }
			};

			// Assist and Injury have no icon here, so a lookup for them finds nothing.
			IconName = new Dictionary<MatchEvent.Enumer, string>() {
				{ MatchEvent.Enumer.Goal, "icon_goal" },
				{ MatchEvent.Enumer.YellowCard, "icon_yellow_card" },
				{ MatchEvent.Enumer.RedCard, "icon_red_card" },
				{ MatchEvent.Enumer.SubIn, "icon_substitution_in" },
				{ MatchEvent.Enumer.SubOut, "icon_substitution_out" }
			};

			// Runs after the tables are built, so a failed or empty load still leaves them usable.
			sentences = LoadSentences();
		}

		#region Parser replacements
		/// <summary>
		/// Each setter stores the text for one tag. Parser.Replace then swaps every occurrence of
		/// that tag in a sentence.
		/// </summary>
		public void ParserRep_SetTime(string value) { Pars.SetReplacement("<time>", value); }
		public void ParserRep_SetPlayer(string value) { Pars.SetReplacement("<player>", value); }
		public void ParserRep_SetOpponent(string value) { Pars.SetReplacement("<opponent>", value); }
		public void ParserRep_SetPlayerTeam(string value) { Pars.SetReplacement("<playerTeam>", value); }
		public void ParserRep_SetOpponentTeam(string value) { Pars.SetReplacement("<opponentTeam>", value); }
		public void ParserRep_SetPlayerGoalkeeper(string value) { Pars.SetReplacement("<playerGoalkeeper>", value); }
		public void ParserRep_SetOpponentGoalkeeper(string value) { Pars.SetReplacement("<opponentGoalkeeper>", value); }
		#endregion

		private static Dictionary<int, PhaseToOutcome> LoadSentences()
		{
			Dictionary<int, PhaseToOutcome> result = new Dictionary<int, PhaseToOutcome>();

			// The resource name is the sentences file name, an underscore and the system language.
			// If that file is missing, the English file is used. If neither it nor the ids file
			// loads, an empty dictionary is returned, and every phase lookup then fails.
			TextAsset languageAsset = Resources.Load(CommentaryJSON.fileSentences + "_" + StaticConf.Language.systemLanguage) as TextAsset;
			if(languageAsset == null) {
				languageAsset = Resources.Load(CommentaryJSON.fileSentences + "_English") as TextAsset;
			}
			TextAsset idsAsset = Resources.Load(CommentaryJSON.fileCommentaryIDs) as TextAsset;
			if(languageAsset == null || idsAsset == null) {
				return result;
			}

			// Sentence id -> its sentences in the chosen language.
			Dictionary<string, string[]> texts = new Dictionary<string, string[]>();
			Dictionary<string, object> languageRoot = (Dictionary<string, object>) MiniJSON.Json.Deserialize(languageAsset.text);
			// A local id listed twice keeps only its last sentence list.
			foreach(object entry in (List<object>) languageRoot[CommentaryJSON.CommentaryRoot]) {
				Dictionary<string, object> comment = (Dictionary<string, object>) entry;
				List<object> list = (List<object>) comment[CommentaryJSON.SentencesList];
				string[] sentenceArray = new string[list.Count];
				for(int i = 0; i < list.Count; ++i) {
					sentenceArray[i] = (string) list[i];
				}
				texts[(string) comment[CommentaryJSON.LocalCommentaryID]] = sentenceArray;
			}

			Dictionary<string, object> idsRoot = (Dictionary<string, object>) MiniJSON.Json.Deserialize(idsAsset.text);
			foreach(object entry in (List<object>) idsRoot[CommentaryJSON.PhaseToCommentaryRoot]) {
				Dictionary<string, object> phase = (Dictionary<string, object>) entry;
				// A phase id that appears twice is replaced by its later entry at the assignment
				// below.
				int phaseHash = ((string) phase[CommentaryJSON.PhaseID]).GetHashCode();
				PhaseToOutcome phaseToOutcome = new PhaseToOutcome(phaseHash, Sentences(texts, phase, CommentaryJSON.CommentaryID));

				object outcomes;
				if(phase.TryGetValue(CommentaryJSON.OutcomesList, out outcomes)) {
					foreach(object outcomeEntry in (List<object>) outcomes) {
						Dictionary<string, object> outcome = (Dictionary<string, object>) outcomeEntry;
						object required;
						// An outcome is required unless its entry sets the required flag to false.
						// A repeated outcome id overwrites the earlier one in AddOutcome.
						phaseToOutcome.AddOutcome(((string) outcome[CommentaryJSON.OutcomeID]).GetHashCode(),
							Sentences(texts, outcome, CommentaryJSON.CommentaryID),
							Sentences(texts, outcome, CommentaryJSON.SecondHalfID),
							!outcome.TryGetValue(CommentaryJSON.RequiredComment, out required) || (bool) required);
					}
				}
				result[phaseHash] = phaseToOutcome;
			}
			return result;
		}

		/// <summary>
		/// Returns an empty array when the node lacks the key or the id is absent from the language
		/// file, so PhaseToOutcome picks an empty string rather than failing.
		/// </summary>
		private static string[] Sentences(Dictionary<string, string[]> texts, Dictionary<string, object> node, string key)
		{
			object id;
			string[] found;
			if(node.TryGetValue(key, out id) && texts.TryGetValue((string) id, out found)) {
				return found;
			}
			return new string[0];
		}
	}
}
