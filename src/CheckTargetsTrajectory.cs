/*
 * Detects the target passing between pairs of fixed points. On each step it flattens the pair's
 * two points and the target onto the x,z plane and builds the segment from the target's previous
 * position to its current one. It then tests that segment against the line through the pair. A
 * crossing inside the pair marks the pair completed and raises OnPairCompleted with the new count;
 * a crossing outside it raises OnFailure. Once every pair is completed, OnSuccess is raised a
 * single time. The owner must call FixedUpdate or FixedUpdateVertical, and the previous position
 * is updated only at the end of each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class CheckTargetsTrajectory
{

    private float adjustDisplace;
    private float displace;

    private Transform target;
    float targetRadius;
    List<Utils.PairOfTarget<Vector3>> pairOfTargets; //only static points
    /// <summary>
    /// Indexes of finished pairs. A finished pair is skipped on later steps, so it can neither
    /// count twice nor fail afterwards.
    /// </summary>
    List<int> completed = new List<int>();
    /// <summary>
    /// Keeps OnSuccess to one raise, even though completion is checked several times per step.
    /// </summary>
    private bool successNotified;

    /// <summary>
    /// Target position at the end of the last step. The constructor seeds it so the first step does
    /// not see a jump from the origin.
    /// </summary>
    private Vector3 prevTargetPos = Vector3.zero;

    Vector2 point;
    Vector2 target1;
    Vector2 target2;

    Vector2 target1_y;
    Vector2 target2_y;

    public event Action OnFailure;
    public event Action OnSuccess;
    public event Action<int> OnPairCompleted;

    /// <summary>
    /// Keeps the given list itself rather than a copy, so later changes to that list change which
    /// pairs are checked.
    /// </summary>
    public CheckTargetsTrajectory(List<Utils.PairOfTarget<Vector3>> pairOfTargets, Transform target, float targetRadius)
    {
        this.target = target;
        this.targetRadius = targetRadius;
        this.pairOfTargets = pairOfTargets;
        prevTargetPos = target.position;
    }

    /// <summary>
    /// Ground-plane variant: only x and z are compared, so the target's height never matters.
    /// </summary>
    public void FixedUpdate()
    {
        for (int i = 0; i < pairOfTargets.Count; i++)
        {
            if(!completed.Contains(i) && target!= null)
            {
                UpdatePoints(i, out target1, out target2, out point);
                CheckLineIntersection(i, target1, target2, point);
            }
            // Runs once per pair; NotifySuccess fires only the first time every pair is done.
            CheckGameCompletion();
        }
            

        prevTargetPos = target.position;
    }
    /// <summary>
    /// Same as FixedUpdate, except a pair can only be crossed while the target's height is within
    /// the pair's height span, widened by the target radius.
    /// </summary>
    public void FixedUpdateVertical()
    {
        for (int i = 0; i < pairOfTargets.Count; i++)
        {
            if (!completed.Contains(i) && target != null)
            {
                UpdatePointsVertical(i, out target1_y, out target2_y, out point);
                CheckLineIntersection(i, target1_y, target2_y, point);
            }
            CheckGameCompletion();
        }

        prevTargetPos = target.position;
    }

    /// <summary>
    /// The pair's posts and the target as seen from above (x, z).
    /// </summary>
    void UpdatePoints(int currentPairOfTargets, out Vector2 v1, out Vector2 v2, out Vector2 p)
    {
        v1 = new Vector2(pairOfTargets[currentPairOfTargets].first.x, pairOfTargets[currentPairOfTargets].first.z);
        v2 = new Vector2(pairOfTargets[currentPairOfTargets].second.x, pairOfTargets[currentPairOfTargets].second.z);
        p = new Vector2(target.position.x, target.position.z);
    }

    /// <summary>
    /// As UpdatePoints, but the target only counts while its height lies between the heights of
    /// the pair's two points; outside that span p is the previous position, so no crossing is
    /// seen.
    /// </summary>
    void UpdatePointsVertical(int currentPairOfTargets, out Vector2 v1, out Vector2 v2, out Vector2 p)
    {
        UpdatePoints(currentPairOfTargets, out v1, out v2, out p);
        float bottom = Mathf.Min(pairOfTargets[currentPairOfTargets].first.y, pairOfTargets[currentPairOfTargets].second.y);
        float top = Mathf.Max(pairOfTargets[currentPairOfTargets].first.y, pairOfTargets[currentPairOfTargets].second.y);
        // Example: with points at heights 0 and 2 and a radius of 0.1, the target counts from y
        // -0.1 up to y 2.1.
        if (target.position.y < bottom - targetRadius || target.position.y > top + targetRadius)
        {
            p = new Vector2(prevTargetPos.x, prevTargetPos.z);
        }
    }

    /// <summary>
    /// Only logs whether the target lies within the radius plus adjustDisplace of the line and
    /// whether it is between the pair's points; it changes no state and raises no event.
    /// </summary>
    void CheckPointOnLine(int currentPairOfTarget, Vector2 v1, Vector2 v2, Vector2 p)
    {
        displace = adjustDisplace + targetRadius;
        if (IntersectionUtils.isPointOnTheLine(v1, v2, p, displace))
        {
            Debug.Log("is On the Line");

            if (IntersectionUtils.isPointOnLineSegmentViaCrossProduct(v1, v2, p))
            {
                Debug.Log("dentro");
            }
            else
            {
                Debug.Log("fuori");
            }
        }
    }
    void CheckLineIntersection(int currentPairOfTargets, Vector2 v1, Vector2 v2, Vector2 p)
    {
        // The check compares 3D positions. A purely vertical move therefore still reaches the
        // test, but with a zero-length x,z segment.
        if (prevTargetPos != target.position)
        {
            // The previous position is flattened in the same way as p, so both ends of the segment
            // are in x,z.
            Vector2 p1 = new Vector2(prevTargetPos.x, prevTargetPos.z);
            Vector2 p2 = p;

            Vector2 inter = Vector2.zero;
            if (IntersectionUtils.isSegmentIntersectOnLine(v1, v2, p1, p2, ref inter))
            {
                // The intersection found above counts as a pass only when it lies between the
                // pair's two points; any other intersection is reported as a failure.
                if(IntersectionUtils.isPointOnLineSegmentViaCrossProduct(v1, v2, inter))
                {
                    // The pair is added before notifying, so OnPairCompleted receives a count that
                    // includes it, for example 1 after the first of three pairs.
                    completed.Add(currentPairOfTargets);
                    NotifyPairComplete();
                }
                else
                {
                    NotifyFailure();
                }
            }
        }
    }
    void CheckGameCompletion()
    {
        // Completion is only checked inside the per-pair loop, so with an empty pair list
        // OnSuccess is never raised.
        if (completed.Count == pairOfTargets.Count && !successNotified)
        {
            successNotified = true;
            NotifySuccess(); 
        }
    }
    void NotifyFailure()
    {
        if (OnFailure != null)
        {
            OnFailure();
        }
    }
    void NotifySuccess()
    {
        if (OnSuccess != null)
        {
            OnSuccess();
        }
    }
    void NotifyPairComplete()
    {
        if (OnPairCompleted != null)
        {
            OnPairCompleted(completed.Count);
        }
    }

    public int TotalPairCount
    {
        get
        {
            return pairOfTargets.Count;
        }
    }
    public int CompletedPairCount
    {
        get
        {
            return completed.Count;
        }
    }

    ~CheckTargetsTrajectory()
    {
        pairOfTargets.Clear();
        completed.Clear();

        target = null;
        pairOfTargets = null;
        completed = null;
        OnFailure = null;
        OnSuccess = null;
        OnPairCompleted = null;
    }
}
