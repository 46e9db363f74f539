/*
 * A pooled training object whose Rigidbody is put to sleep on activation. It is woken on the first
 * Update after any collision, trigger or OnHit.
 */
using UnityEngine;
using ObjectsPool;

public class TrainingManagedObject : ManagedObject
{
    public int priority;
	bool colliderAwait = true;
    public override void OnPrewarm()
    {
        DontDestroyOnLoad (gameObject);
    }

    public override void OnInstantiate()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void OnActivate ()
    {
        if(gameObject.GetComponent<Rigidbody>())
        {
			gameObject.GetComponent<Rigidbody>().Sleep();
        }
		colliderAwait = true;;
        enabled = true;
        colliderActivated = false;
    }

	/// <summary>
	/// Static, so it is shared by every instance: a hit on any one object wakes all objects still
	/// waiting, and any OnActivate clears the flag for all of them.
	/// </summary>
	static bool colliderActivated = false;
    protected void Update()
    {
		// colliderAwait limits the wake-up to once per activation.
		if(colliderActivated && colliderAwait && gameObject.GetComponent<Rigidbody>())
		{
			gameObject.GetComponent<Rigidbody>().WakeUp();
			colliderAwait = false;
		}
    }

    public override void OnDeactivate()
    {
    }

    public virtual void OnHit(GameObject sender)
    {
        colliderActivated = true;
    }

    protected void OnCollisionEnter(Collision collision)
    {  
        colliderActivated = true;
    }

	protected virtual void OnTriggerEnter(Collider other)
    {  
        colliderActivated = true;
	}
}
