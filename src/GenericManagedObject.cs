/*
 * Pooled object with no behaviour beyond surviving scene loads.
 */
using UnityEngine;
using ObjectsPool;

/* Generic managed object */
public class GenericManagedObject : ManagedObject
{
    public override void OnPrewarm()
    {

        DontDestroyOnLoad(this.gameObject);

    }
}
