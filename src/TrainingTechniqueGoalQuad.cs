/*
 * Detaches this object and places it at a fixed world position, rotation and scale before
 * activating it; Start runs the same setup. Deinit only deactivates it.
 */
using UnityEngine;

public class TrainingTechniqueGoalQuad : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        Init();
	}
	
    public void Init()
    {
        // Clearing the parent first makes the position, rotation and scale below world values.
        transform.parent = null;
        transform.position = new Vector3(52.01f, 1.185f, 0f);
        transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        transform.localScale = new Vector3(7.2f, 2.35f, 1f);
        this.gameObject.SetActive(true);
    }

    public void Deinit()
    {
        this.gameObject.SetActive(false);
    }
}
