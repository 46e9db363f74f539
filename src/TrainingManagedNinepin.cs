/*
 * Pooled training ninepin: a pin counts as down when OnHit runs, either called from outside or
 * from Update once the pin has collided and tilted far enough, and a down-count shared by all pins
 * raises OnSuccess once it reaches minPinDown.
 */
using System;
using UnityEngine;
using ObjectsPool;

/* Specialized manged object for ninepin object */
public class TrainingManagedNinepin : TrainingManagedObject
{
    public int minPinDown;
    private bool collided = false;
    /// <summary>
    /// Compared with the cosine of the tilt: 0.7 means the pin's up axis is more than about 45.6
    /// degrees from vertical.
    /// </summary>
    private float eps = 0.7f;



    public event Action OnFailure;
    public event Action<int> OnSuccess;

    public override void OnPrewarm()
    {

        DontDestroyOnLoad(gameObject);

    }

    static int ninePinDown = 0;

    // Use this for initialization
    void Start()
    {
        ninePinDown = 0;
        collided = false;
        collided = false;
    }

    void OnEnable()
    {
        ninePinDown = 0;
        collided = false;
        collided = false;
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

    //override base function to detect hit from the base (reverted to base.OnHit(...)
    // on first hit + OnCollisionEnter for nthHit
    public override void OnHit(GameObject sender)
    {
        ninePinDown++;
        if (ninePinDown >= minPinDown && OnSuccess != null)
        {
            OnSuccess(priority);
        }
        // Disabling stops Update, so the tilt check can't count this pin twice; OnDisable also
        // clears its handlers.
        enabled = false;
        base.OnHit(sender.gameObject);
    }

    void OnCollisionEnter(Collision collision)
    {
        collided = true;
        base.OnCollisionEnter(collision);

    }

    void Update()
    {

        if (collided && Vector3.Dot(this.transform.up, Vector3.up) <= eps)
        {
            collided = false;
            if (OnSuccess != null)
            {
                OnHit(gameObject);
            }

        }

        base.Update();
    }

}
