using UnityEngine;

public class SilhouetteHitChecker : MonoBehaviour
{
    FootballGameEvents gameEvents;

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        // Looked up once in Start; a ball contact before Start, or with no such component
        // registered, notifies nothing.
        gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents> (StaticConf.GameComponentsID.FootballGameEvents);
    }

    /// <summary>
    /// If the ball hits a silhouette, the failure event is notified.
    /// </summary>
    /// <param name="collision"></param>
    void OnCollisionEnter(Collision collision)
    {
        // Each new contact by an object tagged "Ball" sends another failure.
        if (collision.gameObject.tag == "Ball")
        {
            if (gameEvents != null)
            {
                gameEvents.NotifyEvent (GameEvent.Failure);
            }
        }
    }

    void OnDestroy ()
    {
        gameEvents = null;
    }
}
