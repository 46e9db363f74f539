using UnityEngine;

/// <summary>
/// Plain singleton with a static created flag.
/// </summary>
public class iCloudWrapper {
	#region Private Variables
	
	/// <summary>
	/// Static, so the flag is shared no matter which object calls Create or Destroy.
	/// </summary>
	private static bool iCloudWrapperCreated = false;
	
	private static iCloudWrapper instance;
	
	#endregion
	
	#region Public Variables
	
	/// <summary>
	/// Built on first access and never cleared, so Destroy leaves the same instance in place.
	/// </summary>
	public static iCloudWrapper Instance
	{
		get
		{
            if (instance == null)
                instance = new iCloudWrapper();
			
            return instance;
		}
	}
	
	#endregion
	
	#region Public Functions
	
	public void Create()
	{
		// Create and Destroy are idempotent: repeated calls leave the flag unchanged.
		if(!iCloudWrapperCreated)
		{
			iCloudWrapperCreated = true;
		}
	}
	
	public void Destroy()
	{
		if(iCloudWrapperCreated)
		{
			iCloudWrapperCreated = false;
		}
	}
	
	/// <summary>
	/// Check Checks to see if iCloud service is currently enabled on device.
	/// </summary>
	/// <returns>
	/// Returns true if iCloud is currently available and enabled.
	/// </returns>
	public bool CloudIsAvailable()
	{
		return false;
	}
	
	/// <summary>
	/// Check Checks to see if iCloud's ubiquity container is currently available.
	/// </summary>
	/// <returns>
	/// Returns true if iCloud's ubiquity container is currently available.
	/// </returns>
	public bool CloudUbiquityContainerIsAvailable()
	{
		return false;
	}
	
	/// <summary>
	/// Redudantly syncs the documents with iCloud. This is done automatically by the OS so only call manually as needed.
	/// </summary>
	public void Syncing()
	{
		
	}
	
	/// <summary>
	/// Checks whether the file exists in iCloud.
	/// </summary>
	/// <param name='filename'>File name to look for.</param>
	public bool FileExistInCloud(string filename)
	{
        return false;
	}
	
	/// <summary>
	/// Uploads a file to the iCloud. Note: This action will overwrite potential duplicates in the cloud.
	/// </summary>
	/// <param name='fileNameToSave'>File name to upload.</param>
	public void UploadFile(string fileNameToSave, string fullFilePathInDocument)
	{
		
	}
	
	/// <summary>
	/// Downloads the file from iCloud down to the local device.
	/// </summary>
	/// <param name='fileNameToLoad'>File name to download.</param>
	public void DownloadFile(string fileNameToLoad, string fullFilePathInDocument)
	{
		
	}
	
	/// <summary>
	/// Deletes the file in iCloud storage.
	/// </summary>
	/// <param name='fileNameToDelete'>File name to delete.</param>
	public void DeleteFile(string fileNameToDelete)
	{
		
	}
	
	#endregion
}
