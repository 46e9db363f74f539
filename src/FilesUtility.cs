/*
 * Reads, writes, deletes and lists text files and folders under Unity's persistent data folder,
 * and writes into the Resources folder under Application.dataPath. Each path joins a base path,
 * '/', and the caller's relative name. The persistent path is read once in the static constructor
 * and reused by every DataPath method. The readers return null when the file is missing, and the
 * writers open a FileStream in the caller's FileMode wrapped in a StreamWriter. XOR and
 * ValidateJson touch no files.
 */
using System;
using System.IO;
using UnityEngine;

public class FilesUtility 
{
	public const char XORValue = '&';
	static string persistentDataPath;
	/// <summary>
	/// Reads Application.persistentDataPath once, on first use of the class, and later calls reuse
	/// the cached value.
	/// </summary>
	static FilesUtility()
	{
		persistentDataPath = Application.persistentDataPath;
	}
	
	public static string Persistent_Data_Path
	{
		get	{ return persistentDataPath; }
	}
	
	/// <summary>
	/// Changes buffer in place and returns the same array; XOR undoes itself, so a second call with
	/// the same val restores the input.
	/// </summary>
	public static char[] XOR(char[] buffer, char val)
	{
		for (int i = 0; i < buffer.Length; ++i)
		{
			buffer[i] ^= val;
		}
		
		return buffer;
	}
	
	/// <summary>
	/// Checks only the outer characters and parses nothing: "{}" and "{x}" pass, while " {}" fails
	/// because of its leading space.
	/// </summary>
	public static bool ValidateJson(string buffer)
	{
		bool result = false;
		if ((buffer.Length >= 2) && buffer.StartsWith ("{") && buffer.EndsWith ("}"))
			result = true;

		return result;
	}
	
	/// <summary>
	/// Works on a copy and leaves the input string unchanged; as with the char[] overload, a second
	/// call with the same val restores it.
	/// </summary>
	public static string XOR(string buffer, char val)
	{
		char[] cache = buffer.ToCharArray();
		for (int i = 0; i < buffer.Length; ++i)
		{
			cache[i] ^= val;
		}
		buffer = new string(cache);
		
		cache = null;
		GC.Collect();
		
		return buffer;
	}	
	
	/// <summary>
	/// Returns the whole file as one string, or null when the file does not exist; OpenText decodes
	/// the file as UTF-8.
	/// </summary>
	static public string ReadFromDataPath(string fileName)
	{
		FileInfo theSourceFile = null;
		StreamReader reader = null;
		string text = null;
		
		theSourceFile = new FileInfo (persistentDataPath + Path.AltDirectorySeparatorChar + fileName);
		
		if (theSourceFile != null && theSourceFile.Exists)
		{
			reader = theSourceFile.OpenText ();  
		}
		
		if (reader != null) 
		{
			text = reader.ReadToEnd ();          
			reader.Close ();                     
		}
		
		theSourceFile = null;
		reader        = null;
		
		GC.Collect();
		
		// Done
		return text;
	} 
	
	/// <summary>
	/// Returns null when the file does not exist.
	/// </summary>
	static public char[] ReadFromDataPathToChar(string fileName)
	{
		FileInfo theSourceFile = null;
		StreamReader reader = null;
		char[] text = null;
		
		theSourceFile = new FileInfo (persistentDataPath + Path.AltDirectorySeparatorChar + fileName);
		
		if (theSourceFile != null && theSourceFile.Exists)
		{
			reader = theSourceFile.OpenText ();  
		}
		
		if (reader != null) 
		{
			// The buffer is sized from the byte length of the file, not its char count. With a
			// multi-byte encoding fewer chars are decoded, so the array is trimmed to the decoded
			// count before it is returned.
			text = new char[theSourceFile.Length];
			int charsRead = reader.Read(text, 0, (int)theSourceFile.Length);
			Array.Resize(ref text, charsRead);
			reader.Close ();  
			reader.Dispose ();
		}
		
		theSourceFile = null;
		reader        = null;
		GC.Collect();
		
		// Done
		return text;
	} 
	
	/// <summary>
	/// fileMode decides what happens to an existing file: CreateNew throws if it exists, and Append
	/// writes at its end.
	/// </summary>
	static public void WriteToDataPath(string fileName, string textData, FileMode fileMode) 
	{
		FileStream dataStream   = new FileStream(persistentDataPath + Path.AltDirectorySeparatorChar + fileName, fileMode, FileAccess.Write);
		StreamWriter writer     = new StreamWriter(dataStream);
		writer.Write (textData);
		// The writer is closed before the stream because closing it flushes its buffered text into
		// the stream.
		writer.Close();
		dataStream.Close();
		writer.Dispose();
		dataStream.Dispose();
		dataStream = null;
		writer     = null;
		GC.Collect();
		// Done
	}  
	
	static public void WriteToDataPathChar(string fileName, char[] textData, FileMode fileMode) 
	{
		FileStream dataStream   = new FileStream(persistentDataPath + Path.AltDirectorySeparatorChar + fileName, fileMode, FileAccess.Write);
		StreamWriter writer     = new StreamWriter(dataStream);
		writer.Write (textData);
		writer.Close();
		dataStream.Close();
		writer.Dispose();
		dataStream.Dispose();
		dataStream = null;
		writer     = null;
		GC.Collect();
		// Done
	} 
	
	/// <summary>
	/// FileStream throws if the target folder is missing, so create it first with
	/// MakeDirectoryAtResourcesPath.
	/// </summary>
	static public void WriteToResourcesPath(string fileName, string textData, FileMode fileMode) 
	{
		String thePath          = Application.dataPath + Path.AltDirectorySeparatorChar + "Resources" + 
			Path.AltDirectorySeparatorChar + fileName;
		FileStream dataStream   = new FileStream(thePath, fileMode, FileAccess.Write);
		StreamWriter writer     = new StreamWriter(dataStream);
		writer.Write (textData);
		writer.Close();
		dataStream.Close();
		writer.Dispose();
		dataStream.Dispose();
		dataStream = null;
		writer     = null;
	}     
	
	/// <summary>
	/// Does nothing when the file is absent.
	/// </summary>
	static public void DeleteFileAtDataPath(string pathFilename)
	{
		string theDestPath = persistentDataPath + Path.AltDirectorySeparatorChar + pathFilename;
		
		if (File.Exists (theDestPath)) 
		{
			FileInfo theDestFile = new FileInfo (theDestPath);
			
			theDestFile.Delete();
			theDestFile = null;
			theDestPath = null;
			GC.Collect();
		}
	}	
	
	/// <summary>
	/// Does nothing when the folder exists; CreateDirectory also creates any missing parent
	/// folders.
	/// </summary>
	static public void MakeDirectoryAtDataPath(string directoryName)
	{
		string theDestPath = persistentDataPath + Path.AltDirectorySeparatorChar + directoryName;
		
		if (!Directory.Exists (theDestPath)) 
		{
			Directory.CreateDirectory(theDestPath);
			theDestPath = null;
			GC.Collect();
		}
	}    

	static public void MakeDirectoryAtResourcesPath(string directoryName)
	{
		string theDestPath = Application.dataPath + Path.AltDirectorySeparatorChar + "Resources" + 
			Path.AltDirectorySeparatorChar + directoryName;
		
		if (!Directory.Exists (theDestPath)) 
		{
			Directory.CreateDirectory(theDestPath);
		}
		theDestPath = null;
		GC.Collect();
	}  
	
	/// <summary>
	/// With deleteAllFiles false, the folder must be empty or Delete throws; true also removes its
	/// files and subfolders.
	/// </summary>
	static public void DeleteDirectoryAtDataPath(string directoryName, bool deleteAllFiles = false)
	{
		if (ExistDirectoryAtDataPath (directoryName)) 
		{
			string thePath          = persistentDataPath + Path.AltDirectorySeparatorChar + directoryName;
			DirectoryInfo theFolder = new DirectoryInfo(thePath);
			theFolder.Delete(deleteAllFiles);
			theFolder = null;
			thePath   = null;
			GC.Collect();
		}
	}	
	
	static public bool ExistDirectoryAtDataPath(string directoryName)
	{
		string thePath = persistentDataPath + Path.AltDirectorySeparatorChar + directoryName;
		bool exist     = Directory.Exists(thePath);
		thePath = null;
		GC.Collect();
		return exist;
	}	
	
	static public bool ExistDirectoryAtResourcesaPath(string directoryName)
	{
		string thePath = Application.dataPath + Path.AltDirectorySeparatorChar + "Resources" + 
			Path.AltDirectorySeparatorChar + directoryName;
		return Directory.Exists(thePath);
	}	
	
	/// <summary>
	/// Returns the full paths of files directly in the folder, not those in subfolders, or null
	/// when the folder is missing.
	/// </summary>
	static public string[] GetDirectoryFiles(string directoryName)
	{
		string thePath          = persistentDataPath + Path.AltDirectorySeparatorChar + directoryName;
		string[] paths          = null;
		
		if (Directory.Exists(thePath)) 
		{
			paths = Directory.GetFiles(thePath);
		} 
		
		else 
		{
			paths = null;
		}
		
		thePath = null;
		// Done
		return paths;
	}	
	
	/// <summary>
	/// Replaces toPersDataFolder with a copy of the top-level files of fromPersDataFolder, both
	/// relative to the persistent path, and returns how many were copied. The source folder must
	/// exist, because the loop reads the listing's Length. Any existing destination is deleted with
	/// its contents first, so CreateNew on the new folder finds no file in the way.
	/// </summary>
	public int CopyFolderFiles(string fromPersDataFolder, string toPersDataFolder)
	{
		string[] srcFilePaths       = GetDirectoryFiles (fromPersDataFolder);
		
		if (ExistDirectoryAtDataPath (toPersDataFolder))
			DeleteDirectoryAtDataPath (toPersDataFolder, true);
		
		MakeDirectoryAtDataPath (toPersDataFolder);
		
		for (int i = 0; i < srcFilePaths.Length; i++) 
		{
			FileInfo theSourceFile = new FileInfo (srcFilePaths[i]);
			string fileName        = toPersDataFolder+"/"+theSourceFile.Name;
			// The text goes through chars, so OpenText decodes it and StreamWriter encodes it
			// again as UTF-8.
			char[] src             = ReadFromDataPathToChar(fromPersDataFolder + "/"+theSourceFile.Name);
			WriteToDataPathChar(fileName, src, FileMode.CreateNew);
			theSourceFile = null;
		}
		
		int copiedFiles = srcFilePaths.Length;
		srcFilePaths   = null;
		GC.Collect();
		// Done
		return copiedFiles;
	}	
}
