using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset that lists the folders to back up. The suffix keeps same-named files from different
/// folders apart in the cloud.
/// </summary>
public class iCloudSavePath : ScriptableObject {
    public List<Info> pathInformation;

    [System.Serializable]
    public class Info {
        public string folderWithoutDocumentRoot;    // "/Conf/DeviceSave"
        public string suffixForFile;                // "_DeviceSave" for file type ambiguity.

        // Processed variable these variables
        [HideInInspector]
        public string diskFolder;     // Full folder path "/Application_Sandbox/Documents/Conf/DeviceSave"
    }
}
