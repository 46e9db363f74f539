/*
 * Keeps this object across scene loads and quits the application when Escape is pressed. The
 * Conditional attribute drops the calls to MakeDonDestroy and CheckButton unless UNITY_ANDROID is
 * defined, so on other builds the component does nothing.
 */
using UnityEngine;
using System.Diagnostics;

public class BackButtonAndroid : MonoBehaviour
{
	[Conditional("UNITY_ANDROID")]
	void Awake()
	{
		MakeDonDestroy();
	}
	
	[Conditional("UNITY_ANDROID")]
	void MakeDonDestroy()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	[Conditional("UNITY_ANDROID")]
	void CheckButton()
	{		
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{						
			this.QuitApplication();
		}		
	}
	
	void QuitApplication()
	{
		Application.Quit();
	}
	
	[Conditional("UNITY_ANDROID")]
	void Update()
	{
		CheckButton();	
	}
}
