/*
 * Draws a preview of the ball's path. CalculateAndDraw finds control points from the start point
 * past the obstacle pairs at trailHeight and turns them into sample points with
 * BezieCurveCalculator. It then starts a coroutine that moves a trail renderer along those samples
 * in repeated laps, pausing and hiding the trail at the end and showing it again at the start.
 * ClearAnsStop clears the waits and disables the component.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Utils;

[System.Serializable]
public class TrajectoryCalculatorInfo
{
    public Transform startPoint;    
    public Utils.PairOfTarget<Vector3>[] obstacles;        
}

public class TrajectoryCalculator : MonoBehaviour
{
    [SerializeField]
    TrajectoryCalculatorInfo info;
    [SerializeField]
    private TrailRenderer trail;

    [SerializeField]
    private float step;

    [SerializeField]
    [Range(0, 10)]
    private int trailSpeed;
    [SerializeField]
    private float rate;

    private List<Vector3> result;
    private List<Vector3> points;
    /// <summary>
    /// Keeps growing across laps; only its remainder by the sample count picks the position.
    /// </summary>
    private int counter = 0;
    public float trailHeight = 1.0f;

    private WaitForSeconds waitTrailRate;
    private WaitForSeconds waitForSeconds;
    private Coroutine trailRoutine;

    void Awake()
    {
        // Starts disabled; enabled also serves as the coroutine's loop condition.
        enabled = false;
    }
    public void CalculateAndDraw(TrajectoryCalculatorInfo iInfo)
    {
        info = iInfo;
        points = ObstaclePairTrajectory.SearchControlPoint(iInfo.obstacles, info.startPoint.position, trailHeight);
        result = BezieCurveCalculator.BezieCurve(points.ToArray(), step);

        waitTrailRate = new WaitForSeconds(rate);
        waitForSeconds = new WaitForSeconds(0.02f);
        trail.time = rate;
        enabled = true;
        // Any running trail coroutine is stopped first, so repeated calls do not leave two
        // coroutines moving the same trail.
        if (trailRoutine != null)
            StopCoroutine(trailRoutine);
        trailRoutine = StartCoroutine(TrailCorutine());
    }

    public void ClearAnsStop()
    {
        waitTrailRate = null;
        waitForSeconds = null;
        StopCoroutine("TrailCorutine");
        enabled = false;
    }
    #region MyTrail
    IEnumerator TrailCorutine()
    {
        while (enabled)
        {
            // Example: 40 samples with trailSpeed 3 visit 0, 3, …, 39 and then 2, 5, …. The end
            // pause and the restart at 0 only happen on laps that land exactly on those indexes.
            int currentTrailPos = counter % result.Count;
            trail.transform.position = result[currentTrailPos];
            if (currentTrailPos == result.Count - 1)
            {
                // Holds at the end for rate seconds, the same time the trail is set to last,
                // before hiding the trail.
                yield return waitTrailRate;
                trail.time = 0.0f;
                trail.enabled = false;

            }
            if (currentTrailPos == 0)
            {
                // The trail is re-enabled at index 0 with its time restored, so each new lap draws
                // fresh.
                trail.enabled = true;
                trail.time = rate;
            }
            counter += trailSpeed;

            yield return waitForSeconds;
        }
    }
    #endregion
}
