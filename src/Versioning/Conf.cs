/*
 * Loads the version text asset from Resources and returns the text between its first and second
 * colon, or an empty string when the asset is missing; the text must contain a colon.
 */
using UnityEngine;

namespace Versioning{
	public static class Conf {
		public static string editorFile = "Assets/Resources/Conf/Version/Version.txt";
		public static string deviceFile = "Conf/Version/Version";
		
		public static string ReadVersionFromFile(){
			string versionText = string.Empty;

			TextAsset txtVersion = (TextAsset) Resources.Load(Conf.deviceFile);
			if (txtVersion != null) {
				versionText = txtVersion.text.Split(new char[]{':'})[1];
				Resources.UnloadAsset(txtVersion);
			}
			return versionText;
		}
	}
}
