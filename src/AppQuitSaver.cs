using UnityEngine;

/// <summary>
/// Saves everything at once when the application is paused or closed, so no pending delayed save
/// is lost.
/// </summary>
public class AppQuitSaver : MonoBehaviour
{
	void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			SaveManager.SaveAllImmediate();
		}
	}

	void OnApplicationQuit()
	{
		SaveManager.SaveAllImmediate();
	}
}
