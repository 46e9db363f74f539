/*
 * Pooled object whose rigidbody sleeps from activation until some challenge object is hit. A
 * static flag shared by all instances is set by any OnHit, collision or trigger, and each awaiting
 * instance then wakes its rigidbody once on its next Update.
 */
using UnityEngine;
using ObjectsPool;

/* Support class to manage objects with pool of memory */
public class ChallengeManagedObject : ManagedObject {

    public int priority = 0;
    /// <summary>
    /// True until this instance's rigidbody has been woken once since its last activation.
    /// </summary>
    private bool colliderAwait = true;

    public override void OnPrewarm()
    {
       
        DontDestroyOnLoad( this.gameObject );

    }

    public override void OnInstantiate()
    {

    }

    public override void OnDestroy()
    {

    }

    private static bool colliderActivated = false;
    public override void OnActivate()
    {
        if (this.gameObject.GetComponent<Rigidbody>())
        {
            this.gameObject.GetComponent<Rigidbody>().Sleep();
        }

        this.colliderAwait  = true;
        this.enabled        = true;
        // Resets the shared flag, so activating any instance puts every awaiting instance back to
        // waiting.
        ChallengeManagedObject.colliderActivated = false;
    }

    protected void Update()
    {
        if ( ChallengeManagedObject.colliderActivated  &&
             this.colliderAwait  && 
             this.gameObject.GetComponent<Rigidbody>()
            )
        {

            this.gameObject.GetComponent<Rigidbody>().WakeUp();
            this.colliderAwait = false;
        }
    }

    public override void OnDeactivate()
    {

    }


    public virtual void OnHit(GameObject sender)
    {
        ChallengeManagedObject.colliderActivated    = true;
    }

    protected void OnCollisionEnter(Collision collision)
    {
        ChallengeManagedObject.colliderActivated    = true;
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        ChallengeManagedObject.colliderActivated    = true;
    }
}
