/*
 * Packs every file under Conf/Management in the data path into one string, unpacks such a string
 * back into files, and compares two folders file by file. Packing runs each file's text through
 * FilesUtility.XOR and frames it as name, FileStartPrefix, content and FileEndSuffix, then closes
 * the whole string with FilesEndSuffix. Unpacking splits on the two framing markers and can run
 * the XOR again before writing. CheckFilesMatch then reports whether the unpacked files equal the
 * originals.
 */
using UnityEngine;
using System;
using System.IO;

public static class Recover
{
	public const char XORValue = '&';
	public const string FileStartPrefix = " INIZIOFILE ";
	public const string FileEndSuffix = " FINEFILE ";
	public const string FilesEndSuffix = "ENDALL";

	public static string GetAllSaveFilesContent()
	{
		string allDirPath = "Conf/Management";
		// When the folder is missing, an error text starting with "ERROR" is returned instead, and
		// UnpackRecoverFile detects it.
		if(FilesUtility.ExistDirectoryAtDataPath(allDirPath))
		{
			// create temporary reading stream to all the files in the directory
			string allFilesContent = string.Empty;
			string[] filePaths = FilesUtility.GetDirectoryFiles(allDirPath);
			foreach(string filePath in filePaths)
			{
				System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
				string fileName = fileInfo.Name;
				StreamReader readFileStream = fileInfo.OpenText();
				string content;

				if(readFileStream != null)
				{
					content = readFileStream.ReadToEnd();
					readFileStream.Close();
					char[] cont = FilesUtility.XOR(content.ToCharArray(), XORValue);
					content = new string(cont);
					cont = null;
				}
				else
				{
					content = "cantopenreadstream";
				}

				// Example: files a.txt and b.txt give a.txt, FileStartPrefix, A, FileEndSuffix,
				// b.txt, FileStartPrefix, B, FileEndSuffix, and finally FilesEndSuffix. Content
				// must not contain either marker, or unpacking splits it in the wrong places.
				allFilesContent += fileName + FileStartPrefix + content + FileEndSuffix;
			}
			return allFilesContent + FilesEndSuffix;
		}
		else
		{
			return "ERROR: folder " + allDirPath + " not existing";
		}
	}

	public static void UnpackRecoverFile(string content, string unpackPath, bool encrypt=true)
	{
		// content must have at least five characters, or Substring throws
		// ArgumentOutOfRangeException.
		if(content.Substring(0, 5) == "ERROR")
		{
			Debug.Log("Can't unpack due to the following packing error: " + content);
			return;
		}

		// Create string list of names and content, using the start and end separators
		string[] separators = new string[]{ FileStartPrefix, FileEndSuffix };
		// Split yields name and content pairs followed by the trailing FilesEndSuffix text, e.g.
		// [a.txt, A, b.txt, B, ENDALL].
		string[] strings = content.Split(separators, StringSplitOptions.None);

		int unpackedFilesCount = 0;

		// Recreate the directory
		if(!FilesUtility.ExistDirectoryAtDataPath(unpackPath))
		{
			FilesUtility.MakeDirectoryAtDataPath(unpackPath);
		}

		// For that five-element array, i takes 0 and 2, so the trailing element is never used as a
		// name; an unpaired leftover element is skipped the same way.
		for(int i=0 ; i<strings.Length - 1; i+=2)
		{
			string name = strings[i];
			string fileContent = strings[i+1];

			if(encrypt)
			{
				char[] c = fileContent.ToCharArray();
				c = FilesUtility.XOR(c, XORValue);
				fileContent = new string(c);
				c = null;
			}

			// FileMode.Create overwrites any file of the same name.
			FilesUtility.WriteToDataPath(unpackPath + Path.AltDirectorySeparatorChar + name, 
			                             fileContent, FileMode.Create);
			unpackedFilesCount++;
		}

		Debug.Log("Unpacked " + unpackedFilesCount + " files");
	}

	public static bool CheckFilesMatch(string unpackedPath, string originalsPath)
	{
		// Returns true only when every readable unpacked file has a same-named original with
		// identical content. Files found only among the originals are not checked, and an empty
		// unpacked folder returns true.
		if(!FilesUtility.ExistDirectoryAtDataPath(unpackedPath))
		{
			Debug.Log("Folder " + unpackedPath + " not found");
			return false;
		}
		
		if(!FilesUtility.ExistDirectoryAtDataPath(originalsPath))
		{
			Debug.Log("Folder " + originalsPath + " not found");
			return false;
		}

		// create temporary reading stream to all the files in both directories
		string[] unpackedFilePaths = FilesUtility.GetDirectoryFiles(unpackedPath);
		string[] originFilesPaths = FilesUtility.GetDirectoryFiles(originalsPath);
		
		int unpackedFilesNotMatched = 0;
		int filesMatchedButContentNotMatch = 0;
		int allFilesMatched = 0;
		
		foreach(string unpackedFilePath in unpackedFilePaths)
		{
			System.IO.FileInfo unpackedFileInfo = new System.IO.FileInfo(unpackedFilePath);
			string unpackedFileName = unpackedFileInfo.Name;
			StreamReader unpackedReadFileStream = unpackedFileInfo.OpenText();

			if(unpackedReadFileStream != null)
			{
				string unpackedContent = unpackedReadFileStream.ReadToEnd();
				unpackedReadFileStream.Close();
				
				bool leftFileMatched = false;
				bool leftFileContentMatched = false;
				
				// Find match of the file inside the original directory
				foreach(string originFilePath in originFilesPaths)
				{
					System.IO.FileInfo originFileInfo = new System.IO.FileInfo(originFilePath);
					string originFileName = originFileInfo.Name;
					
					// Each file name is different but search first because is faster
					if(unpackedFileName == originFileName)
					{
						leftFileMatched = true;
						
						// Check for the content match
						StreamReader originReadFileStream = originFileInfo.OpenText();
						
						// If the original cannot be read, the content flag stays false and the
						// file counts as not matching.
						if(originReadFileStream != null)
						{
							string originContent = originReadFileStream.ReadToEnd();
							originReadFileStream.Close();

							if(unpackedContent == originContent)
							{
								leftFileContentMatched = true;
							}
							else
							{
								leftFileContentMatched = false;
							}
						}
						else
						{
							Debug.Log("File name match for file " + unpackedFileName + ", but can't open the matching original file read stream!");
						}

						break;
					}
				}
				
				if(leftFileMatched)
				{
					if(!leftFileContentMatched)
					{
						filesMatchedButContentNotMatch++;
						Debug.Log("File name match for file " + unpackedFileName + ", but content doesn't match!");
					}
					else
					{
						allFilesMatched++;
					}
				}
				else
				{
					unpackedFilesNotMatched++;
					Debug.Log("Can't find file name match for unpacked file " + unpackedFileName);
				}
			}
			else
			{
				// An unreadable unpacked file is logged but not counted, so it does not make the
				// result false.
				Debug.Log("Can't open read stream for file " + unpackedFileName);
			}
		}

		return filesMatchedButContentNotMatch + unpackedFilesNotMatched == 0;
	}
}
