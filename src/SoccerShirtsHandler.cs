using UnityEngine;

/// <summary>
/// Holds only a team flag.
/// </summary>
public class SoccerShirtsHandler : MonoBehaviour 
{
    public bool Opponent;
	
	// Update is called once per frame
	void Update () 
    {
	    
	}


}
