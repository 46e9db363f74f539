using UnityEngine;

/// <summary>
/// Allows us to drag this menu around to different places on screen and store 
/// them for later.
/// </summary>
public class DebugWindow : MonoBehaviour
{	
	/// <summary>
	/// Saves the position of the dragged debug menu when it's destroyed.
	/// </summary>
	void SaveWindowPosition()
	{
		Debug.Log ("DebugMenu : DebugWindow is saving new position");
		
		// Stores localPosition, which is relative to the parent, under three keys. Reading it back
		// needs the same keys and the same parent to land in the same place.
		PlayerPrefs.SetFloat( "DebugWindowX", this.transform.localPosition.x );
		PlayerPrefs.SetFloat( "DebugWindowY", this.transform.localPosition.y );	
		PlayerPrefs.SetFloat( "DebugWindowZ", this.transform.localPosition.z );
		// Writes the prefs to disk now instead of waiting for the application to quit.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Saves position when window is destroyed.
	/// </summary>
    void OnDestroy()
    {
        SaveWindowPosition();
    }
}
