/*
 * Forwards every finished scene load to Loading, which then moves the FSM on.
 */
using UnityEngine;

public class LevelLoaded : MonoBehaviour 
{
	void Start() 
	{
	
	}
	
	void Update() 
	{
	
	}

    void OnLevelWasLoaded(int level)
    {
        Loading.EvolveFSMState();
    }
}
