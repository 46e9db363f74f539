using UnityEngine;

using StaticConf;


/// <summary>
/// Tiny sample of how a debug page would interact with the debug menu framework.
/// </summary>
public class DebugPageSample : MonoBehaviour {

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
    
	// Update is called once per frame
	void Update()
	{
		// Grows by 0.1 every frame with no cap, so the rate depends on frame rate.
		speed = speed + 0.1f;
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
