/*
 * When a collider tagged "Ball" enters the trigger, this calls receiver.OnHit with its own
 * GameObject; point is not read here.
 */
using UnityEngine;

public class TrainingManagedHitChecker : MonoBehaviour 
{
	public TrainingManagedObject receiver;
	public int point;    

    void OnTriggerEnter(Collider collider)
	{
        if (collider.gameObject.tag == "Ball")
        {
            receiver.OnHit(this.gameObject);
        }        
	}
}
