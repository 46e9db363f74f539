/*
 * Holds the device language as an enum name, the folder for label files and the fallback language.
 */
using UnityEngine;

namespace StaticConf {
    public static class Language
    {
		public static string systemLanguage { get { return Application.systemLanguage.ToString(); } }
		public const string pathLabels = "Conf/LanguageLabels/";
        public const string defaultLanguage = "English";
    }
}
