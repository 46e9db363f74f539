using System.Collections.Generic;

namespace Analyzer
{
	/// <summary>
	/// Fills the tags of a commentary sentence, for example "<player> shoots!", with the values
	/// last set for them. A tag with no value is left as it is.
	/// </summary>
	public class Parser
	{
		private Dictionary<string, string> replacements = new Dictionary<string, string>();

		public void SetReplacement(string tag, string value)
		{
			replacements[tag] = value;
		}

		public string Replace(string sentence)
		{
			foreach(KeyValuePair<string, string> entry in replacements) {
				sentence = sentence.Replace(entry.Key, entry.Value);
			}
			return sentence;
		}
	}
}
