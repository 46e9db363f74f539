using UnityEngine;
 
public class FaderTest : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{		
	}
	
	/**
	* Este método se llama al terminar el efecto de fundido y pasa ha ser a un color plano.
	**/
    void FaderCallback()
    {
        Debug.Log("FaderCallback!!!");
    }
		
	void OnGUI()
	{
		// Two 200-wide buttons side by side. Both fade white at rate 2.0, about half a second, and
		// log when done.
		if (GUI.Button(new Rect(400,40,200,50),"FadeIn"))
		{			
			Fader.FadeIn(Color.white, 2.0f, FaderCallback);
		}		
		if (GUI.Button(new Rect(600,40,200,50),"FadeOut"))
		{			
			Fader.FadeOut(Color.white, 2.0f, FaderCallback);
		}		
	}
}
