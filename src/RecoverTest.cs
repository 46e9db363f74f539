/*
 * Draws three debug buttons for the recovery round trip. PACK writes the packed save files to
 * readytosend.txt, UNPACK reads that file back and unpacks it into UnpackedSave with the XOR step
 * on, and CHECK MATCH compares UnpackedSave against Conf/Management. Each button uses the output
 * of the one before it.
 */
using UnityEngine;
using System.IO;

public class RecoverTest : MonoBehaviour {

	public const string packedFileName = "readytosend.txt";
	private const string unpackPath = "UnpackedSave";
	private string originalsPath = "Conf/Management";
		
	void OnGUI()
	{
		if(GUI.Button(new Rect(400, 20, 100, 60), "PACK"))
		{
			string content = Recover.GetAllSaveFilesContent();
			FilesUtility.WriteToDataPath(packedFileName, content, FileMode.Create);
			Debug.Log("Created content " + packedFileName);
		}

		if(GUI.Button(new Rect(400, 120, 100, 60), "UNPACK"))
		{
			char[] charBuffer = FilesUtility.ReadFromDataPathToChar(packedFileName);
			// If charBuffer is null, content becomes an empty string and UnpackRecoverFile's
			// Substring call throws.
			string content = new string(charBuffer);
			
			Recover.UnpackRecoverFile(content, unpackPath, true);
		}

		if(GUI.Button(new Rect(400, 240, 100, 60), "CHECK MATCH"))
		{
			// Search for a folder every timer because the PACK will change them
			if(Recover.CheckFilesMatch(unpackPath, originalsPath))
				Debug.Log("Unpacked files match original files");
			else
				Debug.Log("Unpacked files don't match original files");
		}
	}
}
