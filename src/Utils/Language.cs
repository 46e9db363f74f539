/*
 * Append returns the string, the separator and the system language name, e.g. "label", "_" give
 * "label_English".
 */
using UnityEngine;

namespace Utils {

	internal static class Language {
		
		public static void Appendv(string nStr, string separator = "") {
			nStr = nStr + separator + Application.systemLanguage.ToString();
		}
		
		public static string Append(string nStr, string separator = "") {
			return nStr + separator + Application.systemLanguage.ToString();
		}
	}
}
