using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Single surviving component that backs up the save files listed in savePath to the cloud and
/// restores them. Create and Destroy must be called in pairs.
/// </summary>
public class iCloudObject : MonoBehaviour {
	#region Public Variables
	
	public event System.Action<bool> LoadFromCloudCompleted;
	
	public static iCloudObject Instance { get; private set; }
	
	#endregion
	
	#region Private Variables
	
	[SerializeField]
	private iCloudSavePath savePath;
	
	// Current iCloud Data 
	private iCloudData currentData;
	
	// Save & Load Counter
	private int currentUploadCounter;
	private int currentDownloadCounter;

	#endregion

	#region MonoBehaviour
	
	void Awake() 
	{
		// First we check if there are any other instances conflicting
		if(Instance != null)
		{
			// If that is the case, we destroy other instances
			Debug.Log("Destroying duplicate game object instance.");
			// The newer object destroys itself and returns before touching Instance, so the first
			// instance stays.
			Destroy(gameObject);
			return;
		}
		
		// Here we save our singleton instance
		name = "iCloudWrapper";
		Instance = this;
		
		// Furthermore we make sure that we don't destroy between scenes (this is optional)
		DontDestroyOnLoad(this);
	}
	
	void OnDestroy()
	{
		
	}
	
	#endregion
	
	#region Private Functions
	
	#endregion
	
	#region Public Functions
	
	/// <summary>
	/// Create iCloud object & Setup callback.
	/// </summary>
	public void Create()
	{
		iCloudWrapper.Instance.Create();

		// Each += here is undone in Destroy. Calling Create twice subscribes every handler twice.
		iCloudCallback.CloudAvailabilityEvent += HandleCloudAvailabilityEvent;
		iCloudCallback.DocumentErrorEvent += HandleDocumentErrorEvent;
		iCloudCallback.FileDownloadedFailedEvent += HandleFileDownloadedFailedEvent;
		iCloudCallback.FileDownloadedSuccessfulEvent += HandleFileDownloadedSuccessfulEvent;
		iCloudCallback.FilesChangedEvent += HandleFilesChangedEvent;
		iCloudCallback.FileUploadedFailedEvent += HandleFileUploadedFailedEvent;
		iCloudCallback.FileUploadedSuccessfulEvent += HandleFileUploadedSuccessfulEvent;
	}
	
	/// <summary>
	/// Deinitialize iCloud object & Setup callback. This must be called.
	/// </summary>
	public void Destroy()
	{
		iCloudCallback.CloudAvailabilityEvent -= HandleCloudAvailabilityEvent;
		iCloudCallback.DocumentErrorEvent -= HandleDocumentErrorEvent;
		iCloudCallback.FileDownloadedFailedEvent -= HandleFileDownloadedFailedEvent;
		iCloudCallback.FileDownloadedSuccessfulEvent -= HandleFileDownloadedSuccessfulEvent;
		iCloudCallback.FilesChangedEvent -= HandleFilesChangedEvent;
		iCloudCallback.FileUploadedFailedEvent -= HandleFileUploadedFailedEvent;
		iCloudCallback.FileUploadedSuccessfulEvent -= HandleFileUploadedSuccessfulEvent;
		
		iCloudWrapper.Instance.Destroy();
		// After this, SaveToCloud builds a fresh iCloudData.
		currentData = null;
	}
		
	/// <summary>
	/// Load DeviceSave, GameSave & PreferenceSave from Cloud. This is the initial sync.
	/// </summary>
	public void LoadFromCloud()
	{
		// The download target is relative, e.g. "Conf/Management/SaveGameList.txt". Loading
		// continues in HandleFileDownloadedSuccessfulEvent. With no list in the cloud, completion
		// is reported as success at once.
		if (iCloudWrapper.Instance.FileExistInCloud(iCloudData.FileName)) {
			// Download SaveGameList.txt from Cloud and sync with local save
			iCloudWrapper.Instance.DownloadFile(iCloudData.FileName, iCloudSerializer.Path + Path.AltDirectorySeparatorChar + iCloudData.FileName);
		}
		else {
			if (LoadFromCloudCompleted != null) {
				LoadFromCloudCompleted(true);
			}
		}
	}
	public void SaveToCloud()
	{
		// Clearing the existing lists reuses the same object.
		if (currentData != null) {
			// Clear old data and prepare for new upload.
			currentData.Clear();
		}
		else {
			currentData = new iCloudData();
		}
		
		// Process new data.
		char[] splitter = { '.' };
		foreach (iCloudSavePath.Info path in savePath.pathInformation)
		{
			bool exist = FilesUtility.ExistDirectoryAtDataPath(path.folderWithoutDocumentRoot);
			if (exist) {
				// Grab all saved files in array
				path.diskFolder = FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + path.folderWithoutDocumentRoot;
				DirectoryInfo dir = new DirectoryInfo(path.diskFolder);
				// Only *.txt files directly in the folder are taken; subfolders are not searched.
				FileInfo[] infos = dir.GetFiles("*.txt");
				for (int i = 0; i < infos.Length; i++) {
					// Original Filename
					currentData.originalFilename.Add(infos[i].Name);
					
					// Process new file name on cloud only.
					string[] split = infos[i].Name.Split(splitter, System.StringSplitOptions.RemoveEmptyEntries);
					// The suffix is inserted before the extension. For example, "save.txt" with
					// "_DeviceSave" becomes "save_DeviceSave.txt".
					string cloudName = split[0] + path.suffixForFile + "." + split[1];
					currentData.iCloudFilename.Add(cloudName);
					
					// Origianl Full File name on disk
					currentData.fileNameAndPath.Add(infos[i].FullName.Replace(FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar, string.Empty));
					
					// Folder path on disk without Document directory.
					currentData.folderPath.Add(infos[i].DirectoryName.Replace(FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar, string.Empty));
				}
			}
		}

		// Save SaveGameList.txt with new path & filename, then upload.
		iCloudSerializer s = new iCloudSerializer();
		// The list is written locally and uploaded before the files it names.
		s.SerializeObject(FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + iCloudSerializer.Path + Path.AltDirectorySeparatorChar + iCloudData.FileName, currentData);
		iCloudWrapper.Instance.UploadFile(iCloudData.FileName, iCloudSerializer.Path + Path.AltDirectorySeparatorChar + iCloudData.FileName);
		
		// Upload other files
		currentUploadCounter = 0;
		for(int i = 0; i < currentData.originalFilename.Count; i++) {
			// The same index i reads both parallel lists, so their order must stay aligned.
			iCloudWrapper.Instance.UploadFile(currentData.iCloudFilename[i], currentData.fileNameAndPath[i]);
		}
	}
	
	#endregion
	
	#region iCloudObject
	
	private void HandleFileUploadedSuccessfulEvent (string filename)
	{
	}

	private void HandleFileUploadedFailedEvent (string error)
	{
	}

	private void HandleFilesChangedEvent (List<string> filesChanged)
	{
		// We don't use this feature.
	}

	private void HandleFileDownloadedSuccessfulEvent (string filename)
	{
		// Check if save game, then do read action.
		if (filename == iCloudData.FileName) {
			ReadSaveGameFile();
		}
		else {
			currentDownloadCounter++;
			
			// Check if all data was downloaded
			if (currentDownloadCounter == currentData.iCloudFilename.Count) {
				if (LoadFromCloudCompleted != null) {
					LoadFromCloudCompleted(true);
				}
			}
		}
	}

	private void HandleFileDownloadedFailedEvent (string error)
	{
		// Any single download failure reports false.
		if (LoadFromCloudCompleted != null) {
			LoadFromCloudCompleted(false);
		}
	}

	private void HandleDocumentErrorEvent (string error)
	{
	}

	private void HandleCloudAvailabilityEvent (bool isAvailable, string msg)
	{
	}
	
	private void ReadSaveGameFile()
	{
		// Loaded saved current data from file download.
		iCloudSerializer deSerializer = new iCloudSerializer();
		currentData = deSerializer.DeSerializeObject(FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + iCloudSerializer.Path + Path.AltDirectorySeparatorChar + iCloudData.FileName);
		
		// Download all other files.
		currentDownloadCounter = 0;
		for(int i = 0; i < currentData.iCloudFilename.Count; i++) {
			iCloudWrapper.Instance.DownloadFile(currentData.iCloudFilename[i], currentData.fileNameAndPath[i]);
		}
		if (currentData.iCloudFilename.Count == 0 && LoadFromCloudCompleted != null) {
			LoadFromCloudCompleted(true);
		}
	}
	
	#endregion
}
