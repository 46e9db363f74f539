/*
 * Writes and reads the save list as a plain binary file. The file holds the four lists of
 * iCloudData in a fixed order, each as an Int32 count followed by length-prefixed strings. A null
 * list is stored as count -1 and read back as null, while null items inside a list are written as
 * empty strings. DeSerializeObject returns null when the file does not exist, so callers must
 * check its result.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class iCloudSerializer {
	public const string Path = "Conf/Management";
	public const string FileName = "SaveGameList.txt";
	
	/// <summary>
	/// FileMode.Create overwrites any existing file; the order of the four WriteList calls must
	/// match the reads in DeSerializeObject.
	/// </summary>
	public void SerializeObject(string filename, iCloudData objectToSerialize)
    {
		Stream stream = File.Open(filename, FileMode.Create);
		BinaryWriter writer = new BinaryWriter(stream);
		WriteList(writer, objectToSerialize.iCloudFilename);
		WriteList(writer, objectToSerialize.originalFilename);
		WriteList(writer, objectToSerialize.fileNameAndPath);
		WriteList(writer, objectToSerialize.folderPath);
		writer.Flush();
		stream.Close();
    }
	
	public iCloudData DeSerializeObject(string filename)
	{
		if (File.Exists(filename)) {
			iCloudData objectToSerialize;
			using (Stream stream = File.Open(filename, FileMode.Open))
			{	
				BinaryReader reader = new BinaryReader(stream);
				objectToSerialize = new iCloudData();
				objectToSerialize.iCloudFilename = ReadList(reader);
				objectToSerialize.originalFilename = ReadList(reader);
				objectToSerialize.fileNameAndPath = ReadList(reader);
				objectToSerialize.folderPath = ReadList(reader);
				stream.Close();
				
				return objectToSerialize;
			}
		}
		return null;
	}
	
	private static void WriteList(BinaryWriter writer, List<string> list)
	{
		if (list == null) {
			writer.Write(-1);
			return;
		}
		
		// Example: the list {"a","bc"} is written as the count 2, then "a" and "bc", each with
		// BinaryWriter's own length prefix.
		writer.Write(list.Count);
		for (int i = 0; i < list.Count; i++) {
			writer.Write(list[i] ?? string.Empty);
		}
	}
	
	private static List<string> ReadList(BinaryReader reader)
	{
		// A file that is truncated or written in another layout makes ReadInt32 or ReadString
		// throw EndOfStreamException.
		int count = reader.ReadInt32();
		if (count < 0) {
			return null;
		}
		
		List<string> list = new List<string>();
		for (int i = 0; i < count; i++) {
			list.Add(reader.ReadString());
		}
		return list;
	}
}
