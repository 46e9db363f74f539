using UnityEngine;
using ObjectsPool;

/* Support class to manage objects with pool of memory */
public class StadiumManagedObject : ManagedObject
{

    public override void OnPrewarm()
    {

        // Kept across scene loads so the pool can reuse the instance.
        DontDestroyOnLoad(this.gameObject);

    }

    void GetStadiumGoal()
    {

    }


    public override void OnInstantiate()
    {

    }

    public override void OnActivate()
    {

    }

    public override void OnDeactivate()
    {

    }

    public override void OnDestroy()
    {

    }
}
