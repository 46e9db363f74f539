/*
 * Pooled rotating training ring that judges whether the ball passes through it. Init builds a
 * CheckTargetsTrajectory from the ring's bounds and the ball, FixedUpdate ticks it, and its
 * callbacks route to PairOk, Ok and Fail, which consult any scheduled training and raise this
 * ring's events. Ok and Fail disable the component, and OnDisable then drops the tracker, the ball
 * and all handlers, so Init must run again before the ring can judge another shot.
 */
using System;
using UnityEngine;
using ObjectsPool;
using System.Collections.Generic;

/* Specialized manged object for circle object */
public class TrainingManagedCircle : TrainingManagedObject
{
    private float scaledRadious;
    private CheckTargetsTrajectory checkPoles;
    private GameObject ball;


    public int position       = -1;
    public float radious      = 0.31f;
	public Color defaultColor;
	public Color successColor;
	public Color failureColor;
	public float rotationSpeed;
	public TrainingTechniqueGoalQuad trainingTechniqueGoalQuadGame;

	/// <summary>
	/// Shared by all rings; each ring's Start takes the next value, and nothing here resets it.
	/// </summary>
	private static int countPosition = 0;

    public event Action OnFailure;
    public event Action<int> OnSuccess;
    public event Action<int> OnPairCompleted;

    public override void OnPrewarm()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        position = countPosition++;
    }

    public void Init()
    {
        CalculateIntersectionPlane();

        enabled = true;

        // Only the x scale is used: the default radious 0.31 at scale 2 gives 0.62.
        scaledRadious = radious * transform.localScale.x;
    }

    void OnDisable()
    {
        OnFailure = null;
        OnSuccess = null;
        OnPairCompleted = null;

        checkPoles = null;
        ball = null;
    }

    void OnDestroy()
    {
        OnFailure = null;
        OnSuccess = null;

        checkPoles = null;
        ball = null;
    }

    protected void Update()
    {
            transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed);
    }


    void FixedUpdate()
    {
        if (checkPoles != null)
        {
            checkPoles.FixedUpdate();
        }
    }

    private void CalculateIntersectionPlane()
    {
        ball            = MatchResourcesManager.Instance.GetObjectByID("Ball");
        // The radius is read before the ball goes back to the pool; the reference is kept, tracked
        // by checkPoles and used for the distance test in Ok.
        float ballRadius = ball.GetComponent<BallForcesSystem>().Radius;
        MatchResourcesManager.Instance.ReleaseObject(ball);



        List<Vector3> points = new List<Vector3>();
        // renderer.bounds is a world-space box, so these are its two opposite corners.
        points.Add(new Vector3(renderer.bounds.min.x, renderer.bounds.min.y, renderer.bounds.min.z));
        points.Add(new Vector3(renderer.bounds.max.x, renderer.bounds.max.y, renderer.bounds.max.z));

        List<Utils.PairOfTarget<Vector3>> pair = new List<Utils.PairOfTarget<Vector3>>();

        Utils.Training.FillPairOfPoints(points, pair);

        checkPoles              = new CheckTargetsTrajectory(pair, ball.transform, ballRadius);
        checkPoles.OnFailure   += new Action(Fail);
        checkPoles.OnSuccess   += new Action(Ok);
        checkPoles.OnPairCompleted += new Action<int>(PairOk);

        ColorMaterial(defaultColor);
    }


    void PairOk(int paidIdx)
    {
        if(ScheduledEnhancedTraining.Instance.IsScheduled)
        {
            if (ScheduledEnhancedTraining.Instance.CurrentData.status == ScheduledTraining.Status.Failure)
            {
                Fail();
                return;
                
            }
        
        }

        if (ScheduledChallengeTraining.Instance.IsScheduled)
        {
            if (ScheduledChallengeTraining.Instance.CurrentData.status == ScheduledTraining.Status.Failure)
            {
                Fail();
                return;
                

            }

        }




        // The success colour is shown only when a listener exists.
        if (OnPairCompleted != null)
        {
            OnPairCompleted(paidIdx);
            ColorMaterial (successColor);
        }




    }

    void Ok()
    {
        // Stays false unless a scheduled training is running and has not failed, so with nothing
        // scheduled every Ok ends in Fail.
        bool scheduledStatus = false;

        if (ScheduledEnhancedTraining.Instance.IsScheduled)
        {
            if (ScheduledEnhancedTraining.Instance.CurrentData.status != ScheduledTraining.Status.Failure)
            {
                scheduledStatus = true;
            }
        }

        if (ScheduledChallengeTraining.Instance.IsScheduled)
        {
            if (ScheduledChallengeTraining.Instance.CurrentData.status != ScheduledTraining.Status.Failure)
            {
                scheduledStatus = true;

            }

        }

        if (ball != null)
        {
            // Example: with scaledRadious 0.62, a ball 0.5 from the ring centre succeeds and one
            // 0.7 away fails.
            if ( (Vector3.Distance(ball.transform.position, transform.position) < scaledRadious) && scheduledStatus)
            {
                if (OnSuccess != null)
                {
                    OnSuccess(priority);
                }
                
                ColorMaterial (successColor);
            }
            else
            {
                Fail();
            }
        }
        else
        {
            Fail();
        }

        enabled = false;
    }

    void Fail()
    {
        if (OnFailure != null)
        {
            OnFailure();
        }

        enabled = false;

    }

    private void ColorMaterial (Color selectedColor)
    {
        // Accessing renderer.material gives this renderer its own material instance, so other
        // objects sharing the material keep their colour.
        renderer.material.color = selectedColor;
    }

}
