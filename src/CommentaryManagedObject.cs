/*
 * Pooled commentary object, kept across scene loads, that records when it was instantiated.
 */
using UnityEngine;
using ObjectsPool;
using System;

/* Commentary managed object. Can hold also timestamp. */
public class CommentaryManagedObject : ManagedObject
{
    private long timestamp;
    public long Timestamp { get { return timestamp; } }

    public override void OnPrewarm()
    {

        DontDestroyOnLoad(this.gameObject);

    }

    public override void OnInstantiate()
    {
        // Ticks are 100-nanosecond units of local time.
        timestamp = DateTime.Now.Ticks;
    }

    public override void OnDestroy()
    {

    }

}
