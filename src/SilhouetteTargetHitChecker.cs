using System;
using UnityEngine;

public class SilhouetteTargetHitChecker : TrainingManagedObject
{
    [SerializeField]
    HighlightSilhouette highlightSilhouette;

    /// <summary>
    /// Gives a signal if the main target has been hit
    /// </summary>
    public event Action OnFailure;

    /// <summary>
    /// Gives a signal if both targets has been hit.
    /// </summary>
    public event Action<int> OnSuccess;

    /// <summary>
    /// Should I check if the ball touches?
    ///   Target destruction in tutorial happens in Update, and I had to create a new value to check collision
    ///   in background, independent of the value I already use to check in Update if ball reference is not null.
    /// </summary>
    bool onCollision = false;

    /// <summary>
    /// -1 until Start assigns the next value of the shared counter.
    /// </summary>
    public int position = -1;

    /// <summary>
    /// Static, so it survives scene loads and is never reset here; positions keep growing across
    /// trainings.
    /// </summary>
    static int countPosition = 0;

    FootballGameEvents gameEvents;

    /// <summary>
    /// Success needs the up axis's dot with world up below 0.3, i.e. tilted past about 72.5 degrees
    /// from upright.
    /// </summary>
    float eps = 0.3f;  //Height over up...

    void Awake()
    {

    }

    public override void OnPrewarm()
    {
        // Keeps the silhouette alive across scene loads.
        GameObject.DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Creation update position
        position = countPosition++;

    }

    /// <summary>
    /// Disabling drops subscribers, any pending hit and the highlight.
    /// </summary>
    void OnDisable()
    {
        OnFailure = null;
        OnSuccess = null;
        onCollision = false;
        highlightSilhouette.Reset();
    }

    void OnDestroy()
    {
        OnFailure = null;
        OnSuccess = null;
    }

    void Update()
    {
        if (onCollision)
        {
            // A ball contact only arms the check; success waits until the silhouette has fallen
            // over.
            if (Vector3.Dot(this.transform.up, Vector3.up) < eps)
            {
                // Cleared first so one hit gives at most one success.
                onCollision = false;
                if (OnSuccess != null)
                {
                    // Passes priority, not position. The highlight runs only when someone listens.
                    OnSuccess(priority);
                    highlightSilhouette.OnSuccess();
                }

            }
        }
        base.Update();
    }
   
    /// <summary>
    /// If the ball hits the silhouette, the collision is registered; in the tutorial the failure event is notified
    /// </summary>
    /// <param name="collision"></param>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            // Armed in every mode; in the tutorial a failure is also sent at once.
            onCollision = true;
            
            if (GameModes.ZenmeLorGameModeLauncher.Instance.RunningGameMode == GameModes.GameMode.Tutorial)
            {
                // The failure is sent only when the events component is registered.
                if (GameplayComponents.Instance.Contains(StaticConf.GameComponentsID.FootballGameEvents) == true)
                {
                    var fGEvents = 
                        GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
                    fGEvents.NotifyEvent(GameEvent.Failure);  // Tutorial does not continue until player touches with ball invisible target
                }
            }
            
        }
        // Base collision handling runs for every contact, ball or not.
        base.OnCollisionEnter(collision);
    }
}
