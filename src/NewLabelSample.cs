using UnityEngine;


/// <summary>
/// Tiny sample of how a debug label would interact with the debug menu framework.
/// </summary>
public class NewLabelSample : MonoBehaviour {

    public float speed = 3.0f;

    // Use this for initialization
    void Start()
    {

    }

	/// <summary>
	/// Gets the speed.
	/// </summary>
	/// <returns>The speed.</returns>
	public float GetSpeed(){ return speed;}

	public void ShowButton()
	{

	}
    
	// Update is called once per frame
	void Update()
	{
		// Adds 1 per frame, so at 60 frames per second speed rises by 60 each second.
		speed++;
	}
	
	void OnDestroy()
	{

	}
}
