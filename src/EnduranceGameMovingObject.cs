/*
 * Moves its rigidbody back and forth between two points, given in the parent's local space, on a
 * cycle of duration seconds. The first half of the cycle goes from pointA to pointB, the second
 * half goes back, and then the cycle restarts. SetInfo loads new points and a new duration from
 * gameboard data and restarts the cycle.
 */
using UnityEngine;

public class EnduranceGameMovingObject : MonoBehaviour 
{
    public Vector3 pointA;
    public Vector3 pointB;
    private float direction1Counter = 0;
    private float direction2Counter = 0;

    [SerializeField]
    private float savedDuration;

    public float duration = 1.5f;

    void Start()
    {
        Init();
    }

    private void Init()
    {
        // savedDuration holds the full cycle length, while duration counts down within the current
        // cycle.
        savedDuration = duration;
        rigidbody.MovePosition(transform.parent.TransformPoint(pointA));
        direction1Counter = 0;
        direction2Counter = 0;
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Unity reports Time.deltaTime as the fixed step length.
        duration -= Time.deltaTime;

        if (duration <= 0)
        {
            duration = savedDuration;
            direction1Counter = 0;
            direction2Counter = 0;
        }
        else if (duration >= savedDuration / 2)
        {
            // The counter runs from 0 to 1 over half a cycle. Once it reaches 1, the object stays
            // at the end point until the next half starts.
            if (direction1Counter < 1)
            {
                MoveObject(transform.parent.TransformPoint(pointA), transform.parent.TransformPoint(pointB), ref direction1Counter);
            }
        }
        else if (duration < savedDuration / 2)
        {
            if (direction2Counter < 1)
            {
                MoveObject(transform.parent.TransformPoint(pointB), transform.parent.TransformPoint(pointA), ref direction2Counter);
            }
        }
    }

    void MoveObject(Vector3 startPos, Vector3 endPos, ref float directionCounter)
    {
        // Example: with a 1.5 s cycle each half lasts 0.75 s, so the counter grows by about 1.33
        // per second and reaches 1 after 0.75 s.
        float fraction = 1.0f / (savedDuration / 2);
        directionCounter += Time.deltaTime * fraction;

        // Vector3.Lerp clamps its fraction to 1, so a last step that overshoots still lands
        // exactly on the end point.
        rigidbody.MovePosition(Vector3.Lerp(startPos, endPos, directionCounter));

    }

    public void SetInfo(GameboardBehaviourInfoCompoment info)
    {
        pointA = info.PointA;
        pointB = info.PointB;
        duration = info.duration;
        Init();

        // This runs after Init, so the position is reset even when the object is then hidden.
        gameObject.SetActive(info.isVisible);
    }

}
