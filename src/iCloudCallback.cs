using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns string messages into static events. Every subscriber of an event receives the same
/// argument.
/// </summary>
public class iCloudCallback : MonoBehaviour {
	
	#region Private Variables
	
	#endregion
	
	#region Public User Events
	
    /// <summary>
    /// Occurs when a file been downloaded to the device successful.
    /// </summary>
	public static event System.Action<string> FileDownloadedSuccessfulEvent;
	
    /// <summary>
    /// Occurs when a file been uploaded to the cloud successful.
    /// </summary>
	public static event System.Action<string> FileUploadedSuccessfulEvent;
	
    /// <summary>
    /// Occurs when a file downloaded fail.
    /// </summary>
	public static event System.Action<string> FileDownloadedFailedEvent;
	
    /// <summary>
    /// Occurs when a file uploaded fail.
    /// </summary>
	public static event System.Action<string> FileUploadedFailedEvent;
	
    /// <summary>
    /// Occurs when a document error happended.
    /// </summary>
	public static event System.Action<string> DocumentErrorEvent;
	
    /// <summary>
    /// Occurs when a Cloud availability is changed.
    /// </summary>
	public static event System.Action<bool, string> CloudAvailabilityEvent;
	
    /// <summary>
    /// Occurs when a remote files changed.
    /// </summary>
	public static event System.Action<List<string>> FilesChangedEvent;
	
    /// <summary>
    /// Occurs when delete file on cloud is successful.
    /// </summary>
	public static event System.Action<string> DeleteSuccessfulEvent;
	
    /// <summary>
    /// Occurs when delete file on cloud fail.
    /// </summary>
	public static event System.Action<string> DeleteFailedEvent;
	
	#endregion
	
	#region MonoBehaviour
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	#endregion
	
	#region Private Functions
	
	private void FileDownloadedSuccessful(string filename)
	{
		// Raising an event with no subscribers throws NullReferenceException, so each raiser
		// checks for null first.
		if(FileDownloadedSuccessfulEvent != null)
		{
			FileDownloadedSuccessfulEvent(filename);	
		}
	}
	
	private void FileUploadedSuccessful(string filename)
	{
		if(FileUploadedSuccessfulEvent != null)
		{
			FileUploadedSuccessfulEvent(filename);	
		}
	}
	
	private void FileDownloadedFailed(string error)
	{
		if(FileDownloadedFailedEvent != null)
		{
			FileDownloadedFailedEvent(error);	
		}
	}
	
	private void FileUploadedFailed(string error)
	{
		if(FileUploadedFailedEvent != null)
		{
			FileUploadedFailedEvent(error);	
		}
	}
	
	private void DocumentError(string error)
	{
		if(DocumentErrorEvent != null)
		{
			DocumentErrorEvent(error);	
		}
	}
	
	private void CloudAvailability(string msg)
	{
		if(CloudAvailabilityEvent != null)
		{
			// Availability depends only on whether the "#NO_LONGER_AVAILABLE#" marker appears. Any
			// other message counts as available.
			if(msg.Contains("#NO_LONGER_AVAILABLE#"))
			{
				msg = msg.Substring(0, "#NO_LONGER_AVAILABLE#".Length);
				CloudAvailabilityEvent(false, msg);		
			}
			else
			{
				// msg must be at least as long as "#AVAILABLE#", or Substring throws
				// ArgumentOutOfRangeException.
				msg = msg.Substring(0, "#AVAILABLE#".Length);
				CloudAvailabilityEvent(true, msg);				
			}
		}
	}
	
	private void FilesChanged(string files)
	{
		if(FilesChangedEvent != null)
		{
			List<string> pFiles = new List<string>();
			char[] splitter = {';'};
			// Names are separated by ';' and empty entries are dropped, so "a.txt;;b.txt;" gives
			// [a.txt, b.txt].
			string[] infos = files.Split(splitter, System.StringSplitOptions.RemoveEmptyEntries);
			pFiles.AddRange(infos);
			FilesChangedEvent(pFiles);
		}
	}
	
	private void DeleteSuccessful(string filename)
	{
		if(DeleteSuccessfulEvent != null)
		{
			DeleteSuccessfulEvent(filename); 
		}
	}
	
	private void DeleteFailed(string error)
	{
		if(DeleteFailedEvent != null)
		{
			DeleteFailedEvent(error);
		}
	}
	
	#endregion
}
