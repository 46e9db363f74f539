using UnityEngine;
using ObjectsPool;

/* Support class to manage objects with pool of memory */
public class CharacterManagedObject : ManagedObject {
    public override void OnPrewarm()
    {

        // Kept across scene loads so the pool can reuse the instance.
        DontDestroyOnLoad(this.gameObject);

    }

    public override void OnInstantiate()
    {

    }

    public override void OnDestroy()
    {

    }

}
