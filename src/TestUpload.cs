/*
 * Posts files to a fixed upload URL as multipart form data, each under the same repeated file
 * field, along with a device field, and logs the server reply or error. Byte arrays go as given;
 * strings are sent either as raw UTF-16 code units or as UTF-8. Each upload starts its own
 * coroutine that waits for the request. OnGUI offers debug buttons that send sample data or the
 * packed save files.
 */
using System;
using System.Collections;
using UnityEngine;

public class TestUpload : MonoBehaviour 
{
	#region constants
	
	private const string URL = "http://uploads.example/game/upload.php";
	
	private const string HDR_DEVICE = "device";
	private const string HDR_FILE	= "user_file[]";
	private const string MIME		= "application/octet-stream";
	
	#endregion

	#region public stuff
	
	public void Upload(string device, string filename, byte[] buffer)
	{
		var form = new WWWForm();
		form.AddField(HDR_DEVICE, device);
		form.AddBinaryData(HDR_FILE, buffer, filename, MIME);
		
		var www = new WWW(URL, form);
		StartCoroutine(WaitForResponse(www));
	}
	
	public void Upload(string device, string filename, string content){
		var form = new WWWForm();
		form.AddField(HDR_DEVICE, device);
		
		// Copies each char's two bytes, so "ab" becomes 4 bytes; a length of Length * 2 matches
		// the char array's byte size, as BlockCopy requires.
		byte[] bytes = new byte[content.Length * 2];
		Buffer.BlockCopy(content.ToCharArray(), 0, bytes, 0, bytes.Length);
		
		form.AddBinaryData(HDR_FILE, bytes, filename, MIME);
		
		var www = new WWW(URL, form);
		StartCoroutine(WaitForResponse(www));
	}
	
	public void UploadUTF8(string device, string filename, string content){
		var form = new WWWForm();
		form.AddField(HDR_DEVICE, device);
		
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content);
		
		form.AddBinaryData(HDR_FILE, bytes, filename, MIME);
		
		var www = new WWW(URL, form);
		StartCoroutine(WaitForResponse(www));
	}
	
	public void Upload(string device, string[] filenames, string[] contents) {
		var form = new WWWForm();
		form.AddField(HDR_DEVICE, device);

		// Iterates by contents, so filenames needs at least as many entries; every file repeats
		// the same field name.
		for (int i = 0; i < contents.Length; i++) {
			byte[] bytes = new byte[contents[i].Length * 2];
			Buffer.BlockCopy(contents[i].ToCharArray(), 0, bytes, 0, bytes.Length);
			form.AddBinaryData(HDR_FILE, bytes, filenames[i], MIME);
		}

		var www = new WWW(URL, form);
		StartCoroutine(WaitForResponse(www));
	}
		
	#endregion
	
	#region private stuff
	
	private IEnumerator WaitForResponse(WWW www)
	{
		// Yielding the WWW resumes once the request is done; error is null on success.
		yield return www;
		
		if (www.error == null) {
			Debug.Log("WWW Success: " + www.text);
		} 
		else {
			Debug.Log("WWW Error: " + www.error);
		}
	}	
	
	#endregion
	
	#region OnGUI
	
	private void OnGUI()
	{
		if (GUI.Button(new Rect(0,0,100,100), "upload mult str")) {
			Upload("device_id_1", new string[] {"upload_test_file", "upload_test_filozzo"}, new string[] {"upload_test_content", "upload_filozzo"});
		}
		
		if (GUI.Button(new Rect(100,0,100,100), "upload sing str")) {
			Upload("device_id_2", "upload_test_nomefile", "upload_test_contenuto_del_file");
		}

		if (GUI.Button(new Rect(200,0,100,100), "upload bytes")) {
			Upload("device_id_3", "nomedelfile", new byte[] {0,1,1,2,3,5,8,13,21,34});
		}
		
		if (GUI.Button(new Rect(0,100,100,100), "upload packed")) {
			var content = Recover.GetAllSaveFilesContent();
			UploadUTF8("device_id_5", "readytosend.txt", content);
		}
	}
	
	#endregion
}
