using System.Collections.Generic;
using UnityEngine;

namespace Commentary
{
	/// <summary>
	/// The commentary of one simulator phase: its own sentences, and for each outcome (by outcome
	/// id hash) the sentences that comment it, from Resources Commentary/PhaseOutcomeTOCommentary.
	/// An outcome may have second-half sentences, said after the human player has already been
	/// told the first half of the action; an outcome that is not required is commented only every
	/// other time, by chance.
	/// </summary>
	public class PhaseToOutcome
	{
		private class OutcomeSentences
		{
			public string[] sentences = new string[0];
			public string[] secondHalfSentences = new string[0];
			public bool required = true;
		}

		private int hash;
		private string[] sentences = new string[0];
		private Dictionary<int, OutcomeSentences> outcomes = new Dictionary<int, OutcomeSentences>();

		public PhaseToOutcome(int nHash, string[] nSentences)
		{
			this.hash = nHash;
			this.sentences = nSentences;
		}

		public int Hash
		{
			get { return hash; }
		}

		public void AddOutcome(int outcomeHash, string[] nSentences, string[] nSecondHalfSentences, bool nRequired)
		{
			outcomes[outcomeHash] = new OutcomeSentences() {
				sentences = nSentences,
				secondHalfSentences = nSecondHalfSentences,
				required = nRequired
			};
		}

		/// <summary>
		/// A sentence of the phase itself, or an empty string when it has none.
		/// </summary>
		public string GetTextByRandom()
		{
			return Pick(sentences);
		}

		/// <summary>
		/// A sentence for the outcome: a received ball first gets the phase's "receive" sentence,
		/// and a message whose first half was said already takes the second-half sentences when the
		/// outcome has them. An unknown outcome gives an empty string.
		/// </summary>
		public string GetTextByRandom(int outcomeHash, bool halfPending, bool received)
		{
			OutcomeSentences outcome;
			if(!outcomes.TryGetValue(outcomeHash, out outcome)) {
				return string.Empty;
			}
			if(!outcome.required && Random.Range(0, 2) == 0) {
				return string.Empty;
			}
			string text = Pick(halfPending && outcome.secondHalfSentences.Length > 0 ? outcome.secondHalfSentences : outcome.sentences);

			OutcomeSentences receive;
			if(received && outcomeHash != StaticConf.CommentaryJSON.Receive_Tag && outcomes.TryGetValue(StaticConf.CommentaryJSON.Receive_Tag, out receive)) {
				string receiveText = Pick(receive.sentences);
				text = receiveText.Length > 0 && text.Length > 0 ? receiveText + " " + text : receiveText + text;
			}
			return text;
		}

		private static string Pick(string[] from)
		{
			return from.Length > 0 ? from[Random.Range(0, from.Length)] : string.Empty;
		}
	}
}
