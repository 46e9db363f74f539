/*
 * Holds four parallel string lists that describe each save file for cloud sync: the cloud name,
 * the original name, the path relative to the persistent data folder, and the folder. It
 * implements ISerializable by storing each list under a fixed key, and the deserialization
 * constructor reads the lists back by those same keys. iCloudSerializer writes and reads the same
 * four lists with its own binary layout instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
public class iCloudData : ISerializable {
	#region Public Variables
	
	/// <summary>
	/// Name of the list file both on disk and in the cloud; iCloudSerializer declares the same
	/// value.
	/// </summary>
	public const string FileName = "SaveGameList.txt";

	// iCloud SaveGame file, className will be append to file path
	public List<string> iCloudFilename;
	/// <summary>
	/// Index i of all four lists describes the same file, so entries must be added and removed
	/// together in every list.
	/// </summary>
	public List<string> originalFilename;
	public List<string> fileNameAndPath;
	public List<string> folderPath;
	
	#endregion
	
	#region Private Variables
	
	/// <summary>
	/// These keys must match between GetObjectData and the deserialization constructor, or GetValue
	/// throws for a missing name.
	/// </summary>
	private const string CloudFilenameDesc = "CloudFilename";
	private const string OriginalFilenameDesc = "OriginalFilename";
	private const string FileNameAndPathDesc = "FileNameAndPath";
	private const string FolderPathDesc = "FolderPath";
	
	#endregion
	
	#region Constructos
	
	public iCloudData() : base() {
		iCloudFilename = new List<string>();
		originalFilename = new List<string>();		
		fileNameAndPath = new List<string>();
		folderPath = new List<string>();
	}
	
	/// <summary>
	/// Called by a formatter during deserialization; each cast expects a List&lt;string&gt; stored
	/// under the matching key.
	/// </summary>
	public iCloudData(SerializationInfo info, StreamingContext ctxt) {
		iCloudFilename = (List<string>)info.GetValue(CloudFilenameDesc, typeof(List<string>));
		originalFilename = (List<string>)info.GetValue(OriginalFilenameDesc, typeof(List<string>));
		fileNameAndPath = (List<string>)info.GetValue(FileNameAndPathDesc, typeof(List<string>));
		folderPath = (List<string>)info.GetValue(FolderPathDesc, typeof(List<string>));
	}
	
	#endregion
	
	#region ISerializable
	
	public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
		info.AddValue(CloudFilenameDesc, iCloudFilename);
		info.AddValue(OriginalFilenameDesc, originalFilename);
		info.AddValue(FileNameAndPathDesc, fileNameAndPath);
		info.AddValue(FolderPathDesc, folderPath);
	}
	
	#endregion
	
	#region Public Functions
	
	/// <summary>
	/// Empties the lists in place and keeps the same instances, skipping any list that is null so
	/// that Clear does not throw.
	/// </summary>
	public void Clear()
	{
		if (iCloudFilename != null && iCloudFilename.Count > 0) {
			iCloudFilename.Clear();	
		}
		
		if (originalFilename != null && originalFilename.Count > 0) {
			originalFilename.Clear();	
		}
		
		if (fileNameAndPath != null && fileNameAndPath.Count > 0) {
			fileNameAndPath.Clear();	
		}
		
		if(folderPath != null && folderPath.Count > 0) {
			folderPath.Clear();
		}
	}
	
	#endregion
}
