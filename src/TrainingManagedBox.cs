/*
 * Pooled training box: SUCCESS boxes that fall onto the stadium_low layer add to a count shared by
 * all boxes, and reaching minBoxDown raises OnSuccess, while a ball contact otherwise raises
 * OnFailure.
 */
using System;
using UnityEngine;
using ObjectsPool;

/* Specialized manged object for box object */
public class TrainingManagedBox : TrainingManagedObject {

    public TrainingBoxType boxType  = TrainingBoxType.NEUTRAL;
    public int minBoxDown;
    private bool collided           = false;

    public event Action OnFailure;
    public event Action<int> OnSuccess;

    public override void OnPrewarm() {

        DontDestroyOnLoad( gameObject );

    }

    public enum TrainingBoxType : int
    {
        NEUTRAL = 0,
        SUCCESS,
        FAILURE
    }

    /// <summary>
    /// Shared by every box; enabling any box resets it to zero.
    /// </summary>
    static int boxGreenDown = 0;

    // Use this for initialization
    void Start() {
        boxGreenDown = 0;
        collided = false;
    }

    void OnEnable()
    {
        boxGreenDown    = 0;
        collided        = false;
    }

    void OnDisable()
    {
        OnFailure   = null;
        OnSuccess   = null;
    }

    void OnDestroy()
    {
        OnFailure   = null;
        OnSuccess   = null;
    }

    void OnCollisionEnter(Collision collision)
    {
        base.OnCollisionEnter(collision);

        // collided makes each box count at most once.
        if (collision.gameObject.layer == LayerMask.NameToLayer("stadium_low") && !collided)
        {
            if (boxType == TrainingBoxType.SUCCESS)
            {
                boxGreenDown++;

                // With minBoxDown 3, the third green box down raises OnSuccess and any later one
                // raises it again, since the test is >=.
                if ( boxGreenDown >= minBoxDown && OnSuccess != null )
                {
                    OnSuccess(priority);
                }
            }
            collided = true;
        }
        else if (collision.gameObject.tag == "Ball" && OnFailure != null)
        {
            OnFailure();
        }
    }
}
