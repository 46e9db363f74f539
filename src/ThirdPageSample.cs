using UnityEngine;


/// <summary>
/// Tiny sample of how a debug page would interact with the debug menu framework.
/// </summary>
public class ThirdPageSample : MonoBehaviour {

    public float speed = 3.0f;
    public int projectileHeight = 159;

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
		// Adds 1 per frame with no cap, so the value depends on frame rate.
		speed++;
	}
	
	/// <summary>
	/// Wraps the public field, so the property and inspector edits share one value.
	/// </summary>
	public int ProjectileHeight 
	{ 
		get{ return projectileHeight;}
		set { projectileHeight = value;} 
	}
	
	void OnDestroy()
	{

	}
}
