/*
 * Loads the scene named by sceneToLaunch as soon as the component starts.
 */
using UnityEngine;

public class Launcher : MonoBehaviour
{
    public string sceneToLaunch;

    private void Start()
    {
	    Application.LoadLevel(sceneToLaunch);
    }
}
