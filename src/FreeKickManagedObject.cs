using UnityEngine;
using ObjectsPool;

/* Support class to manage objects in free kick with pool of memory */
public class FreeKickManagedObject : ManagedObject
{

    /// <summary>
    /// Unlike the other pooled types, this one is not kept across scene loads.
    /// </summary>
    public override void OnPrewarm() {   }

    public override void OnInstantiate()
    {

    }

    public override void OnDestroy()
    {

    }

}
