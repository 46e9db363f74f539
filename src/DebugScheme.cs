using UnityEngine;
using Schema;

public class DebugScheme : MonoBehaviour {
	
	// when you have ran debugscheme from the editor, then you need this references to the gm script and to the commandsBatches
	// this fields are setted in the inspector; notice that you need to add the script to some gameobject and set the references in the inspector in order to use this fields
	[HideInInspector]public CommandScheduler gameplayManager = null;
	public BatchRepository commandsBatchContainer = null;
	
	
	// Use this for initialization
	void Start ()
	{
		// Throws at start if no object named "GameplayManager" exists or it has no
		// CommandScheduler.
		gameplayManager = GameObject.Find("GameplayManager").GetComponent<CommandScheduler>();
	}
	
	void OnDestroy()
	{
		// References are cleared so the destroyed component holds nothing alive.
		gameplayManager = null;
		commandsBatchContainer = null;
	}
}
