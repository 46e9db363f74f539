/*
 * Detects a tracked object passing down through a horizontal disc at the basket and reports each
 * pass as one point through the callback. Each physics step tests the segment from the object's
 * previous position to its current one against an upward-facing plane through the basket.
 */
using UnityEngine;

public class BasketCollider : MonoBehaviour
{
    [SerializeField]
    private float radius;

    private System.Action<int> ballTrigger;

    private Transform objectToCheck;
    private Plane basketPlane;
    private Ray objectToCheckRay;

    private Vector3 objectToCheckPrevPos;
    private float rayResult = 0.0f;
    private bool pointScored = false;
    private Vector3 pointOnPlane;
    private float distanceToObjectToCheckPrevPos;
    private float distanceToObjectToCheckPosition;

    public Transform ObjectToCheck {
        set {
            objectToCheck = value;
        }
    }

    public System.Action<int> BallTrigger {
        set {
            ballTrigger = value;
        }
    }

    private void Awake() {
        basketPlane = new Plane(Vector3.up, transform.position);

        // The collider starts disabled. FixedUpdate reads objectToCheck directly, so the target
        // must be set before the collider is enabled.
        enabled = false;
    }

    private void Start() {
        if (objectToCheck != null) {
            objectToCheckPrevPos = objectToCheck.position;
        }
    }

    private void OnPointScored() {
        if (ballTrigger != null) {
            ballTrigger(1);
        }
    }

    /// <summary>
    /// A point needs the movement to cross the plane from above (previous distance &gt; 0) to on or
    /// below (current &lt;= 0), with the crossing point within radius of the basket centre.
    /// Example: with radius 0.3, a previous position 0.2 above, a current one 0.1 below and a
    /// crossing 0.1 from the centre, a point is scored.
    /// </summary>
    private void CheckIfTargetScorePoint() {
        pointScored = true;
        objectToCheckRay.origin = objectToCheckPrevPos;
        objectToCheckRay.direction = (objectToCheck.position - objectToCheckPrevPos).normalized;
        basketPlane.SetNormalAndPosition(Vector3.up, transform.position);
        pointScored = pointScored && basketPlane.Raycast(objectToCheckRay, out rayResult);
        distanceToObjectToCheckPrevPos = basketPlane.GetDistanceToPoint(objectToCheckPrevPos);
        distanceToObjectToCheckPosition = basketPlane.GetDistanceToPoint(objectToCheck.position);
        pointScored = pointScored && (distanceToObjectToCheckPrevPos > 0) && (distanceToObjectToCheckPosition <= 0);
        pointOnPlane = objectToCheckRay.GetPoint(rayResult);
        pointScored = pointScored && (pointOnPlane - transform.position).magnitude <= radius;
    }

    private void FixedUpdate() {        
        CheckIfTargetScorePoint();

        if (pointScored) {
            OnPointScored();
        }

        // Storing the position after the check makes the next step test the path travelled since
        // this one.
        objectToCheckPrevPos = objectToCheck.position;
    }

    private void OnDrawGizmosSelected()
    {
        Drawing.WireDiscDebug(transform.position, Vector3.up, radius, Color.red, 0f);
    }
}
