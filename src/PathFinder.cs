/*
 * Plans a character's route as a sequence of named clips in a shared AnimationQueue, placing a
 * goal clip so that its target point lands on positionB while facing forwardB. CalcPath works
 * backward from the goal: it undoes the goal clip's own turn and displacement, then inserts
 * walking or turning steps at a fixed queue index until the walk is back near the start, and
 * finally tells the queue where the path begins and regenerates it. CalcPathSimple walks forward
 * with a rounded step count and, for a timed goal clip, stores the goal as a saved path that
 * SetSavedPath or SetAnimationToSavedPath appends later. The follow and strafe methods append one
 * step at a time from the queue's current last pose. Every clip name is a base name plus a suffix
 * from FootSuffix, and the running foot in _foot flips after each clip that changes foot; Init
 * must supply the queue before any of this runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PathFinder : MonoBehaviour
{
    /// <summary>
    /// Index into movementBehaviors for the movement and turn clips; the follow methods move it to
    /// the current behavior's nextBehavior when that is not -1.
    /// </summary>
    [HideInInspector]
    public int currentMovementBehaviorIndex = 0;

    /// <summary>
    /// Queue that receives every clip; it is set by Init and read by every planning method.
    /// </summary>
    [HideInInspector]
    public AnimationQueue animationQueue;

    /// <summary>
    /// Start of the path, stored with y forced to 0 by SetFrom.
    /// </summary>
    public Vector3 positionA;

    /// <summary>
    /// Goal point for the target clip, flattened to y = 0 by SetTo, which keeps the original height
    /// in positionBHeigth.
    /// </summary>
    [HideInInspector]
    public Vector3 positionB;

    /// <summary>
    /// Facing at the start; the planners zero its y and normalize it before building a rotation
    /// from it.
    /// </summary>
    public Vector3 forwardA;

    /// <summary>
    /// Facing required at the goal, flattened and normalized the same way as forwardA.
    /// </summary>
    [HideInInspector]
    public Vector3 forwardB;
    /// <summary>
    /// Each entry supplies a movementAnimation base name, a list of turnActions (degrees, footSide,
    /// changeFoot, animationName) and a nextBehavior index, or -1 for none.
    /// </summary>
    [HideInInspector]
    public List<MovementBehavior> movementBehaviors = new List<MovementBehavior>();

    /// <summary>
    /// Foot (0 or 1) that the goal clip is played on; it seeds _foot in the planners and goes
    /// through FootSuffix.
    /// </summary>
    [HideInInspector]
    public int targetFoot = 1;

    public float positionBHeigth;

    /* Internal method variables:
     * */
    Quaternion _iterativeQuaternion;
    /// <summary>
    /// Running ground position while a path is walked; the backward steps subtract each clip's
    /// rotated displacement from it.
    /// </summary>
    Vector3 _iterativePosition;
    /// <summary>
    /// Foot used for the next clip's suffix; it is set to 1 - _foot after each clip that changes
    /// foot.
    /// </summary>
    int _foot;
    /// <summary>
    /// Base clip name for the goal; the planners append the foot suffix before queuing it.
    /// </summary>
    string targetAnimation = string.Empty;
    string preAnimation = string.Empty;
    string postAnimation = string.Empty;

    /// <summary>
    /// Queue count captured when a plan starts. CalcPath inserts every walking step at this index,
    /// so each newer step lands before the ones inserted earlier and ahead of the goal clip, which
    /// puts the queue in start-to-goal order even though the steps are generated from the goal back
    /// toward the start.
    /// </summary>
    int lastQueueInsertIndex;

    /// <summary>
    /// The saved* fields hold the goal that CalcPathSimple keeps, so that the goal clip can be
    /// appended after the approach steps; an empty savedTargetAnimation means nothing is saved.
    /// </summary>
    int savedTargetFoot;
    string savedTargetAnimation = string.Empty;
    Vector3 savedTargetPoint = Vector3.zero;
    Vector3 savedTargetDirection = Vector3.zero;

    /// <summary>
    /// Callback that CalcPathSimple runs right after it updates actionData and actionTimeOffset, so
    /// a listener reads the fresh values.
    /// </summary>
    Action retrieveActionData;

    /* Public properties:
     * */
    [HideInInspector]
    public ActionData actionData;

    /// <summary>
    /// Timing of the goal clip, filled in by CalcPathSimple: time is the clip length minus the
    /// skipped lead-in, targetTime is the time left until the clip's target moment, and type is the
    /// clip's target type.
    /// </summary>
    public struct ActionData
    {
        public float time;
        public float targetTime;
        public int type;
    }

    /// <summary>
    /// Part of the goal clip's lead-in that has to be skipped because less time was available;
    /// SetSavedPath passes it to SetTimeline.
    /// </summary>
    [HideInInspector]
    public float actionTimeOffset;

    /// <summary>
    /// Starts disabled, so Unity runs none of its per-frame callbacks; the public methods still
    /// work when they are called directly.
    /// </summary>
    public void Awake()
    {
        this.enabled = false;
    }

    public void SetTargetAnimation(string anim)
    {
        this.targetAnimation = anim;
    }

    public string GetTargetAnimation()
    {
        return this.targetAnimation;
    }

    public void SetPreAnimation(string anim)
    {
        this.preAnimation = anim;
    }

    public void SetPostAnimation(string anim)
    {
        this.postAnimation = anim;
    }

    public string GetPreAnimation()
    {
        return this.preAnimation;
    }

    public string GetPostAnimation()
    {
        return this.postAnimation;
    }

    /// <summary>
    /// Time budget: CalcPath sets it to inTime and subtracts the length of each clip it queues, and
    /// CompensateTimeWithAnimation spends any positive remainder.
    /// </summary>
    [HideInInspector]
    public float remainingTime;

    /// <summary>
    /// Distance from the start after the previous CalcPath step, used to notice when the walk
    /// starts moving away from the start.
    /// </summary>
    float lastDistance;

    /// <summary>
    /// Flattens the start to ground level; forward is stored as given and flattened later by the
    /// planners.
    /// </summary>
    public void SetFrom(Vector3 point, Vector3 forward)
    {
        this.positionA = point;
        this.positionA.y = 0;
        this.forwardA = forward;
    }

    /// <summary>
    /// Keeps the goal height before zeroing y, so the height is not lost.
    /// </summary>
    public void SetTo(Vector3 point, Vector3 forward)
    {
        this.positionBHeigth = point.y;
        this.positionB = point;
        this.positionB.y = 0;
        this.forwardB = forward;
    }

    /// <summary>
    /// Must run before any planning method, because each of them reads animationQueue.
    /// </summary>
    public void Init(AnimationQueue iAnimationQueue)
    {
        this.animationQueue = iAnimationQueue;
    }

    /// <summary>
    /// Atan2 of the x and z offsets gives the heading from position to lookat around the y axis,
    /// counted from +z toward +x, scaled into the units of degreesReference (callers pass
    /// eulerAngles.y). The result is degreesReference minus that heading, wrapped once by 360
    /// toward [-180, 180]: a reference of 350 and a heading of 10 give 340, which becomes -20.
    /// </summary>
    public float GetRelativeRotationDelta(Vector3 position, Vector3 lookat, float degreesReference)
    {
        float targetRelativeAngle =0.0f;
        
        targetRelativeAngle = Mathf.Atan2(lookat.x-position.x, lookat.z-position.z) * 57.32484f;
        
        float angleRelativeDelta = degreesReference-targetRelativeAngle;
        
        if(degreesReference-targetRelativeAngle > 180)
        {
            angleRelativeDelta = degreesReference-targetRelativeAngle-360;
        }
        
        if(degreesReference-targetRelativeAngle < -180)
        {
            angleRelativeDelta = degreesReference-targetRelativeAngle+360;
        }
        
        return angleRelativeDelta;
    }

    private float GetRelativeRotationDeltaInverse(Vector3 position, Vector3 lookat, float degreesReference)
    {
        float targetRelativeAngle =0.0f;
        
        targetRelativeAngle = Mathf.Atan2(lookat.x-position.x, lookat.z-position.z) * 57.32484f;
        
        float angleRelativeDelta = (degreesReference+180)-targetRelativeAngle;
        
        if(degreesReference-targetRelativeAngle > 180)
        {
            angleRelativeDelta = degreesReference-targetRelativeAngle-360;
        }
        
        if(degreesReference-targetRelativeAngle < -180)
        {
            angleRelativeDelta = degreesReference-targetRelativeAngle+360;
        }
        
        return angleRelativeDelta;
    }

    /// <summary>
    /// Picks the closest turn for the magnitude of degreesRotation, then drops it (returns -1) when
    /// its footSide does not fit the turn direction: for a positive degreesRotation the turn's
    /// footSide must differ from _foot, and for a negative one it must equal _foot. A zero
    /// degreesRotation keeps the choice.
    /// </summary>
    private int RequestTurnActionCheckSide(float degreesRotation)
    {
        int selectedTurn = RequestTurnAction(Mathf.Abs(degreesRotation));
        if(selectedTurn != -1)
        {
            if(-degreesRotation < 0 && movementBehaviors[currentMovementBehaviorIndex].turnActions[selectedTurn].footSide == this._foot)
            {
                selectedTurn = -1;
            }
            
            if(-degreesRotation > 0 && movementBehaviors[currentMovementBehaviorIndex].turnActions[selectedTurn].footSide != this._foot)
            {
                selectedTurn = -1;
            }
        }
        return selectedTurn;
    }

    /// <summary>
    /// Returns the index of the turnAction whose degrees is closest to the requested angle, or -1.
    /// When the behavior has no nextBehavior, the search starts from a tolerance equal to the angle
    /// itself, so a turn is chosen only if it is no further off than not turning at all: for 30
    /// degrees a 45-degree turn (off by 15) is taken, but a 90-degree turn (off by 60) is not. With
    /// a nextBehavior set, any turn qualifies. Ties go to the later index because of &lt;=, and an
    /// empty list gives -1.
    /// </summary>
    private int RequestTurnAction(float degrees)
    {
        float smallestDif = degrees;
        if(movementBehaviors[currentMovementBehaviorIndex].nextBehavior != -1)
        {
            smallestDif = float.MaxValue;
        }
        int selectedTurn = -1;
        for(int i=0;i<movementBehaviors[currentMovementBehaviorIndex].turnActions.Count;i++)
        {
            float dif = Mathf.Abs(movementBehaviors[currentMovementBehaviorIndex].turnActions[i].degrees-degrees);
            if(dif <= smallestDif)
            {
                smallestDif = dif;
                selectedTurn = i;
            }
        }
        return selectedTurn;
    }

    /// <summary>
    /// Places the goal clip so its target point lands on positionB facing forwardB, with no
    /// approach steps. The goal rotation is multiplied by the inverse of the clip's own target
    /// rotation, and the clip's target offset, turned by that rotation, is subtracted from
    /// positionB. The result is the pose the clip must start from, which replaces the positionA
    /// start set first before the queue is regenerated.
    /// </summary>
    public void CalcPathPlayer(float distanceFactor)
    {
        this.lastQueueInsertIndex = this.animationQueue.queueData.Count;

        this.forwardA.y = 0;
        this.forwardB.y = 0;
        this.forwardA = this.forwardA.normalized;
        this.forwardB = this.forwardB.normalized;
        Quaternion startQ = Quaternion.LookRotation(this.forwardA, Vector3.up);
        startQ = Quaternion.Euler(0,startQ.eulerAngles.y,0);
        
        this.animationQueue.setCurrentTransformPathStart(this.positionA,startQ);

        this._foot = this.targetFoot;
        this._iterativePosition = this.positionB;
        this._iterativeQuaternion = Quaternion.LookRotation(this.forwardB, Vector3.up);
        this._iterativeQuaternion = Quaternion.Euler(0, this._iterativeQuaternion.eulerAngles.y, 0);

        bool changeFoot = this.animationQueue.getAnimationChangeFoot(this.targetAnimation);
        string target = this.targetAnimation + this.FootSuffix(this._foot, changeFoot);

        // Removes the clip's own turn from the goal facing, so the character ends facing forwardB
        // once the clip has played.
        this._iterativeQuaternion = this._iterativeQuaternion * Quaternion.Inverse(this.animationQueue.getAnimationTargetRotation(target));

        Vector3 origin = this.positionA;
        origin.y = 0.0f;
        this._iterativePosition.y = 0;

        this.animationQueue.Add(target);
        float predictedSteps = 1.0f;
        // With predictedSteps at 1, this is just the clip's target time, published on
        // SoccerPlayerAnimation.playerKickTiming.
        float kickTime = this.animationQueue.getAnimationTargetTime(target) * predictedSteps;
        SoccerPlayerAnimation.playerKickTiming = kickTime;

        // Steps back from the goal by the clip's rotated target offset to find where the clip has
        // to start.
        this._iterativePosition -= this._iterativeQuaternion*this.animationQueue.getAnimationTarget(target);
        // Keeps _foot in step for any clip that is appended after the goal clip.
        if(changeFoot)
        {
            this._foot = 1- this._foot;
        }

        // AddGetUp regenerates the queue before the start pose is set, so the queue is regenerated
        // again once the computed start is in place.
        this.AddGetUp(target);

        this.animationQueue.setCurrentTransformPathStart(this._iterativePosition,this._iterativeQuaternion);
        this.animationQueue.GenerateQueuePath();
    }
        
    /// <summary>
    /// An empty savedTargetAnimation marks that there is no saved path; CalcPathSimple sets it, and
    /// SetSavedPath, SetAnimationToSavedPath and ResetSavedPath clear it.
    /// </summary>
    public bool hasSavedPath()
    {
        if(savedTargetAnimation == string.Empty)
        {
            return false;
        }
        return true;
    }
    
    public void ResetSavedPath()
    {
        this.savedTargetAnimation = string.Empty;
    }
    
    /// <summary>
    /// Lets a caller change the facing that is used when the saved goal clip is finally placed.
    /// </summary>
    public void OverrideSavedRotationVector(Vector3 direction)
    {
        this.savedTargetDirection = direction;
    }
    
    /// <summary>
    /// Chooses which foot the saved goal clip uses, but only when a saved path exists and the
    /// clip's IK limb is a foot. kickTangent is horizontal and perpendicular to the saved
    /// direction, so the sign of its dot product with the flat direction from the saved point to
    /// shootPoint tells which side the shot goes to. A RIGHTFOOT clip flips savedTargetFoot when
    /// the dot is zero or positive, and a LEFTFOOT clip flips it when the dot is negative. Example:
    /// direction (0,0,1) gives a tangent of (-1,0,0), and a shoot offset of (1,0,0) gives -1, so a
    /// LEFTFOOT clip flips and a RIGHTFOOT clip stays.
    /// </summary>
    public void CheckFootReachFromShootPoint(Vector3 shootPoint)
    {
        if(!this.hasSavedPath())
        {
            return;
        }
        bool changeFoot = this.animationQueue.getAnimationChangeFoot(this.savedTargetAnimation);
        // The limb is looked up on the full suffixed name, so the result depends on the current
        // savedTargetFoot.
        string target = this.savedTargetAnimation + this.FootSuffix(this.savedTargetFoot, changeFoot);
        
        // only for foot kicks
        AnimationQueue.IKLimb limb = this.animationQueue.getAnimationIKLimb(target);
        if (!(limb == AnimationQueue.IKLimb.RIGHTFOOT || limb == AnimationQueue.IKLimb.LEFTFOOT))
        {
            return;
        }
        
        Vector3 forward = shootPoint - this.savedTargetPoint;
        Vector3 kickTangent = Vector3.Cross(this.savedTargetDirection, Vector3.up);
        kickTangent.y = 0;
        kickTangent = kickTangent.normalized;
        
        forward.y = 0.0f;
        forward = forward.normalized;
        float dotProduct = Vector3.Dot(kickTangent,forward);
    
        int fwd = 0;
        if(dotProduct<0)
        {
            fwd = 1;
        }

        if(limb == AnimationQueue.IKLimb.RIGHTFOOT)
        {
            if(fwd == 0)
            {
                this.savedTargetFoot = 1-this.savedTargetFoot;
            }
        }else
        {
            if(fwd == 1)
            {
                this.savedTargetFoot = 1-this.savedTargetFoot;
            }
        }
    }
    
    /// <summary>
    /// Appends the saved goal clip so that it ends at savedTargetPoint facing savedTargetDirection,
    /// using the same backward placement as CalcPathPlayer, then clears the saved path and applies
    /// actionTimeOffset to the queue timeline. It reads the saved values written by CalcPathSimple,
    /// which CheckFootReachFromShootPoint or OverrideSavedRotationVector may have changed since.
    /// </summary>
    public void SetSavedPath()
    {
        bool changeFoot = this.animationQueue.getAnimationChangeFoot(this.savedTargetAnimation);
        string target = this.savedTargetAnimation + this.FootSuffix(this.savedTargetFoot, changeFoot);
        this.savedTargetPoint.y = 0;
        this._iterativePosition = this.savedTargetPoint;

        this.savedTargetDirection.y = 0;
        this.savedTargetDirection = this.savedTargetDirection.normalized;
        this._iterativeQuaternion = Quaternion.LookRotation(this.savedTargetDirection, Vector3.up);
        
        this._iterativeQuaternion = this._iterativeQuaternion * Quaternion.Inverse(this.animationQueue.getAnimationTargetRotation(target));
        
        this._iterativePosition.y = 0;
        this.animationQueue.Add(target);
        this._iterativePosition -= this._iterativeQuaternion*this.animationQueue.getAnimationTarget(target);

        this.animationQueue.setCurrentTransformPathStart(this._iterativePosition,this._iterativeQuaternion);
        this.animationQueue.GenerateQueuePath();

        this.AddGetUp(target);

        this.savedTargetAnimation = string.Empty;

        // Skips the part of the clip's lead-in that CalcPathSimple found there was no time for.
        animationQueue.SetTimeline(actionTimeOffset);
    }

    /// <summary>
    /// Uses the same placement as SetSavedPath, but with a caller-given base name instead of the
    /// saved one, still on savedTargetFoot; it clears the saved path and leaves the timeline
    /// unchanged.
    /// </summary>
    public void SetAnimationToSavedPath(string anim) 
    {
        bool changeFoot = this.animationQueue.getAnimationChangeFoot(anim);
        string target = anim + this.FootSuffix(this.savedTargetFoot, changeFoot);
        this.savedTargetPoint.y = 0;
        this._iterativePosition = this.savedTargetPoint;

        this.savedTargetDirection.y = 0;
        this.savedTargetDirection = this.savedTargetDirection.normalized;
        this._iterativeQuaternion = Quaternion.LookRotation(this.savedTargetDirection, Vector3.up);
        
        this._iterativeQuaternion = this._iterativeQuaternion * Quaternion.Inverse(this.animationQueue.getAnimationTargetRotation(target));
        
        this._iterativePosition.y = 0;
        this.animationQueue.Add(target);
        this._iterativePosition -= this._iterativeQuaternion*this.animationQueue.getAnimationTarget(target);
        
        this.animationQueue.setCurrentTransformPathStart(this._iterativePosition,this._iterativeQuaternion);
        this.animationQueue.GenerateQueuePath();
        
        this.AddGetUp(target);
        
        this.savedTargetAnimation = string.Empty;
    }
    
    /// <summary>
    /// Write-only; CalcPathSimple invokes the callback only when it is not null.
    /// </summary>
    public Action RetrieveActionData
    {
        set
        {
            this.retrieveActionData = value;
        }
    }

    /* Adds a get up animation to the current queue */
    public void AddGetUp(string targetAnimationComplete)
    {
        // Post-action codes 2 and 3 each append one get-up clip, other codes add nothing, and the
        // queue is regenerated either way. The get-up clip's suffix is "_LL" when firstStep is 0
        // and the base clip changes foot, or when firstStep is not 0 and it does not; the other
        // two cases give "_RR".
        if(this.animationQueue.getAnimationTargetPostAction(targetAnimationComplete) == 2)
        {
            // to get up when lying on the back
            bool changeFoot = this.animationQueue.getAnimationChangeFoot(this.animationQueue.getAnimationIdentifier(targetAnimationComplete));

            int firstStep = this.animationQueue.getAnimationFirstStep(targetAnimationComplete);

            if(firstStep ==  0)
            {
                if(changeFoot)
                {
                    this.animationQueue.Add("LodA_GetUp_SavesT1C09" + this.FootSuffix(0, false));
                }else{
                    this.animationQueue.Add("LodA_GetUp_SavesT1C09" + this.FootSuffix(1, false));
                }
            }else{
                if(changeFoot)
                {
                    this.animationQueue.Add("LodA_GetUp_SavesT1C09" + this.FootSuffix(1, false));
                }else{
                    this.animationQueue.Add("LodA_GetUp_SavesT1C09" + this.FootSuffix(0, false));
                }
            }
        }

        if(this.animationQueue.getAnimationTargetPostAction(targetAnimationComplete) == 3)
        {
            // to get up when lying on the face
            bool changeFoot = this.animationQueue.getAnimationChangeFoot(this.animationQueue.getAnimationIdentifier(targetAnimationComplete));
            
            int firstStep = this.animationQueue.getAnimationFirstStep(targetAnimationComplete);
            
            if(firstStep ==  0)
            {
                if(changeFoot)
                {
                    this.animationQueue.Add("LodA_GetUp_SavesT2C05" + this.FootSuffix(0, false));
                }else{
                    this.animationQueue.Add("LodA_GetUp_SavesT2C05" + this.FootSuffix(1, false));
                }
            }else{
                if(changeFoot)
                {
                    this.animationQueue.Add("LodA_GetUp_SavesT2C05" + this.FootSuffix(1, false));
                }else{
                    this.animationQueue.Add("LodA_GetUp_SavesT2C05" + this.FootSuffix(0, false));
                }
            }
        }
        this.animationQueue.GenerateQueuePath();
    }
    
    /// <summary>
    /// Plans a forward approach from positionA toward positionB and stores the goal clip as a saved
    /// path instead of queuing it, unless the clip has no target time. It fills actionData, runs
    /// the callback, queues a rounded number of plain movement clips and adds up to three sidesteps
    /// to line up with positionB. It then either appends an untimed goal clip turned to face
    /// forwardB or only regenerates the queue.
    /// </summary>
    public void CalcPathSimple(float distanceFactor, bool noTurns, float inTime)
    {
        this.lastQueueInsertIndex = this.animationQueue.queueData.Count;

        this.forwardA.y = 0;
        this.forwardB.y = 0;
        this.forwardA = this.forwardA.normalized;
        this.forwardB = this.forwardB.normalized;
        
        this.savedTargetDirection = this.forwardB;
        
        Quaternion startQ = Quaternion.LookRotation(this.forwardA, Vector3.up);
        startQ = Quaternion.Euler(0,startQ.eulerAngles.y,0);
        
        this._foot = this.targetFoot;
        this.savedTargetFoot = this.targetFoot;
        
        this._iterativePosition = this.positionB;
        Vector3 iterativePositionStart = this.positionA;
        iterativePositionStart.y = 0;
        this._iterativePosition.y = 0;
        
        // first kick/shot

        this.savedTargetPoint = this._iterativePosition;
        
        this._iterativeQuaternion = Quaternion.LookRotation(this.forwardB, Vector3.up);
        this._iterativeQuaternion = Quaternion.Euler(0, this._iterativeQuaternion.eulerAngles.y, 0);
        // When the start is more than 5 units from the goal, the approach faces along the line
        // from start to goal instead of along forwardB.
        if(Vector3.Magnitude(iterativePositionStart - this._iterativePosition) > 5.0f)
        {
            this._iterativeQuaternion = Quaternion.LookRotation((this._iterativePosition-iterativePositionStart).normalized, Vector3.up);
            this._iterativeQuaternion = Quaternion.Euler(0, this._iterativeQuaternion.eulerAngles.y, 0);
        }
        
        bool changeFoot = this.animationQueue.getAnimationChangeFoot(this.targetAnimation);
        string target = this.targetAnimation + this.FootSuffix(this._foot, changeFoot);
        
        this.savedTargetAnimation = this.targetAnimation;
        this.savedTargetFoot = this._foot;

        // A target time under 0.01 counts as no timed goal: nothing is saved, actionData keeps its
        // previous values, and the goal clip is queued at the end of this method instead.
        if(this.animationQueue.getAnimationTargetTime(target) < 0.01f)
        {
            savedTargetAnimation = string.Empty;
        }else{
            // Example: a clip length of 2.0, a target time of 1.2 and an inTime of 0.5 give
            // leftTime 0.5, actionTimeOffset 0.7, time 1.3 and targetTime 0.5; with an inTime of 3
            // nothing is skipped, so the offset is 0 and time is 2.0.
            float combinedTime = this.animationQueue.getAnimationTargetTime(target);
            float leftTime = combinedTime;
            if(inTime < combinedTime)
            {
                leftTime = inTime;
            }
            this.actionData.time = this.animationQueue.getAnimationLength(target) - (combinedTime-leftTime);
            this.actionData.targetTime = leftTime;
            this.actionData.type = this.animationQueue.getAnimationTargetType(target);

            this.actionTimeOffset = combinedTime-leftTime;
        }
        
        if(this.retrieveActionData!=null)
        {
            this.retrieveActionData();
        }
        
        this._iterativeQuaternion = this._iterativeQuaternion * Quaternion.identity;
        distanceFactor = 2.0f;
        // Foot after the goal clip, which the movement steps start from.
        if(changeFoot)
        {
            this._foot = 1 - this._foot;
        }
        this._iterativePosition.y = 0;
        
        string CPmovementAnimation = this.movementBehaviors[this.currentMovementBehaviorIndex].movementAnimation;
        // A single foot-change flag, read from the movement clip, applies to every step below.
        changeFoot = this.animationQueue.getAnimationChangeFoot(CPmovementAnimation);
        Vector3 targetMoveVec = this.animationQueue.getAnimationMoverPosition(CPmovementAnimation + this.FootSuffix(this._foot, changeFoot));
        float moveDist = Vector3.Magnitude(targetMoveVec);
        // Distance divided by stride length, plus 0.5 and truncated, rounds to the nearest whole
        // step: 7 units with a 2-unit stride gives 3.5 + 0.5 = 4 steps.
        float estimatedSteps = Vector3.Magnitude(this._iterativePosition - iterativePositionStart) / moveDist + 0.5f;
        int steps = (int)estimatedSteps;
        for(int i=0;i<steps;i++)
        {
            this.animationQueue.Add(CPmovementAnimation + this.FootSuffix(this._foot, changeFoot));
            if(changeFoot)
            {
                this._foot = 1 - this._foot;
            }
        }
        
        
        this.animationQueue.GenerateQueuePath();
        // Each pass checks the sideways offset of the path end from positionB and adds at most one
        // sidestep, so the three passes can correct up to three steps sideways.
        this.PathStrafeAlgorithm(this.positionB, 1.5f);
        this.PathStrafeAlgorithm(this.positionB, 1.5f);
        this.PathStrafeAlgorithm(this.positionB, 1.5f);

        // Untimed goal: it is appended here, and its entry's rotation is set to the difference
        // between the path rotation at that entry and forwardB, so the path ends facing forwardB.
        if(this.animationQueue.getAnimationTargetTime(target) < 0.01f)
        {
            this.animationQueue.Add(target);
            this.animationQueue.GenerateQueuePath();
            Quaternion origin1 = Quaternion.LookRotation(this.forwardB, Vector3.up);
            Quaternion currentPath = this.animationQueue.queuePathRotation[this.animationQueue.queueData.Count-1];
            Quaternion originDif = Quaternion.Inverse(currentPath) * origin1;
            AnimationQueue.QueueData data = this.animationQueue.queueData[this.animationQueue.queueData.Count-1];
            data.rotation = originDif;
            this.animationQueue.queueData[this.animationQueue.queueData.Count-1] = data;
            this.animationQueue.GenerateQueuePath();
        }else{
            this.animationQueue.GenerateQueuePath();
        }
    }
    
    /// <summary>
    /// Fills a positive remainingTime by inserting the compensation clip at the front of the queue,
    /// always on the current _foot, until the time is used up. Example: 1.0 left with a 0.4 clip
    /// inserts three clips and leaves -0.2.
    /// </summary>
    public void CompensateTimeWithAnimation(string compensationAnim)
    {
        while(this.remainingTime>0.0f)
        {
            bool changeFoot = this.animationQueue.getAnimationChangeFoot(compensationAnim);
            this.animationQueue.Insert(0, compensationAnim + this.FootSuffix(this._foot, changeFoot));
            this.remainingTime-= this.animationQueue.getAnimationLength(compensationAnim + this.FootSuffix(this._foot, changeFoot));
        }
    }

    /// <summary>
    /// Places the goal clip at positionB facing forwardB, then repeatedly steps back toward the
    /// flattened positionA, inserting a movement or turn clip each time and charging each clip's
    /// length to remainingTime. The final walked pose becomes the queue's start, so the path starts
    /// where the backward walk stopped rather than exactly at positionA.
    /// </summary>
    public void CalcPath(float distanceFactor, bool noTurns, float inTime)
    {
        this.remainingTime = inTime;

        this.lastQueueInsertIndex = this.animationQueue.queueData.Count;

        this.forwardA.y = 0;
        this.forwardB.y = 0;
        this.forwardA = this.forwardA.normalized;
        this.forwardB = this.forwardB.normalized;
        Quaternion startQ = Quaternion.LookRotation(this.forwardA, Vector3.up);
        startQ = Quaternion.Euler(0,startQ.eulerAngles.y,0);

        this.animationQueue.setCurrentTransformPathStart(this.positionA,startQ);

        this._foot = this.targetFoot;
        this._iterativePosition = this.positionB;
        this._iterativeQuaternion = Quaternion.LookRotation(this.forwardB, Vector3.up);

        bool changeFoot = this.animationQueue.getAnimationChangeFoot(this.targetAnimation);
        string target = this.targetAnimation + this.FootSuffix(this._foot, changeFoot);

        // Stop radius is 1.2 times the length of the goal clip's displacement, replacing the
        // passed value: a clip that moves 2.5 units stops the walk once it is within 3 units of
        // the start.
        distanceFactor = Vector3.Magnitude(this.animationQueue.getAnimationTarget(target))*1.2f;

        this._iterativeQuaternion = this._iterativeQuaternion * Quaternion.Inverse(this.animationQueue.getAnimationTargetRotation(target));

        Vector3 origin = this.positionA;
        origin.y = 0.0f;
        this._iterativePosition.y = 0;

        this.remainingTime -= this.animationQueue.getAnimationLength(this.targetAnimation + this.FootSuffix(this._foot, changeFoot));
        // Added at the current end, which is also lastQueueInsertIndex, so every step inserted
        // there later lands before it.
        this.animationQueue.Add(this.targetAnimation + this.FootSuffix(this._foot, changeFoot));
        bool start = true;
        
        this._iterativePosition -= this._iterativeQuaternion*this.animationQueue.getAnimationTarget(target);
        if(changeFoot)
        {
            this._foot = 1- this._foot;
        }

        int steps = 0;

        float curDistance = Vector3.Distance(origin, this._iterativePosition);
        // If the goal clip's start is already inside the stop radius, no steps are added.
        start = !(curDistance < distanceFactor);
        lastDistance = curDistance;
        while(start)
        {
            // The character walks from the start toward the current point, so its yaw here should
            // match the heading from origin to that point; rotationDelta is how far off it is,
            // with the sign flipped.
            float rotationDelta = -GetRelativeRotationDelta(origin, this._iterativePosition, this._iterativeQuaternion.eulerAngles.y);
            bool reverseTurn = false;
            int turnSelect = RequestTurnAction( Mathf.Abs(rotationDelta));
            if(turnSelect != -1)
            {
                // For a turn clip that changes foot, the side check uses the flipped foot.
                int curTurnFoot = this._foot;
                if(this.movementBehaviors[this.currentMovementBehaviorIndex].turnActions[turnSelect].changeFoot)
                {
                    curTurnFoot = 1 - curTurnFoot;
                }
                
                // A turn on the wrong foot for this direction is rejected, and reverseTurn keeps
                // the free rotation from being applied in its place.
                if(rotationDelta < 0.0f && this.movementBehaviors[this.currentMovementBehaviorIndex].turnActions[turnSelect].footSide == curTurnFoot)
                {
                    turnSelect=-1;
                    reverseTurn = true;
                }
                
                if(rotationDelta > 0.0f && this.movementBehaviors[this.currentMovementBehaviorIndex].turnActions[turnSelect].footSide != curTurnFoot)
                {
                    turnSelect=-1;
                    reverseTurn = true;
                }
            }

            // No turn clips are used within 4 units of the start; the step gets a free rotation
            // instead.
            if(Vector3.Distance(origin,this._iterativePosition)<4.0f)
            {
                turnSelect = -1;
            }

            string movementAnimation = this.movementBehaviors[this.currentMovementBehaviorIndex].movementAnimation;
            changeFoot = this.animationQueue.getAnimationChangeFoot(movementAnimation);
            float frameReverseRotation = 0.0f;
            if(turnSelect != -1 && !noTurns)
            {
                movementAnimation = this.movementBehaviors[this.currentMovementBehaviorIndex].turnActions[turnSelect].animationName;
                changeFoot = this.animationQueue.getAnimationChangeFoot(movementAnimation);
            }else{
                // Without a turn clip, the whole delta is applied as yaw on the inserted entry;
                // after a rejected turn, nothing is rotated in this step.
                if(!reverseTurn)
                {
                    frameReverseRotation = rotationDelta;
                }
            }
            this.remainingTime -= this.animationQueue.getAnimationLength(movementAnimation + this.FootSuffix(this._foot, changeFoot));
            this.PathAddLockingEnd(movementAnimation, changeFoot, frameReverseRotation);

            ++steps;
            // The walk stops inside the stop radius, or inside 4 units once a step ends further
            // away than the last one, or after 65 steps.
            curDistance = Vector3.Distance(origin, this._iterativePosition);
            start = !(curDistance < distanceFactor);
            if(curDistance < 4.0f && curDistance > lastDistance)
            {
                start = false;
            }
            lastDistance = curDistance;

            if(steps > 64)
            {
                start = false;
            }
        }

        // AddGetUp regenerates the queue; the start pose is set afterwards and the queue is
        // regenerated again.
        this.AddGetUp(target);

        this.animationQueue.setCurrentTransformPathStart(this._iterativePosition,this._iterativeQuaternion);
        this.animationQueue.GenerateQueuePath();
    }

    /* Appends step to the end of current queue
     * Step will stay above ballPosition for the intercepting part
     * */
    public void PathAddToEnd(string stepFoot, float rotatePath)
    {
        // Walks one clip backward: it undoes the clip's rotation, adds the extra yaw in world
        // space, then steps back by the clip's displacement in the new facing. The entry stores
        // the negated yaw so that, played forward, it turns back by rotatePath: a rotatePath of 15
        // is stored as -15.
        this._iterativeQuaternion = this._iterativeQuaternion * Quaternion.Inverse(this.animationQueue.getAnimationMoverRotation(stepFoot));
        if(rotatePath!=0.0f)
        {
            this._iterativeQuaternion = Quaternion.Euler(0,rotatePath,0) * this._iterativeQuaternion;
        }
        this._iterativePosition -= this._iterativeQuaternion*this.animationQueue.getAnimationMoverPosition(stepFoot);
        // Inserting at the fixed index puts this earlier-in-time step before the steps inserted
        // before it.
        this.animationQueue.Insert(this.lastQueueInsertIndex, stepFoot);
        if(rotatePath != 0.0f)
        {
            AnimationQueue.QueueData pd = this.animationQueue.queueData[this.lastQueueInsertIndex];
            pd.rotation = Quaternion.Euler(0, -rotatePath, 0);
            this.animationQueue.queueData[this.lastQueueInsertIndex] = pd;
        }
    }
    
    /// <summary>
    /// Takes the same backward step as PathAddToEnd, but builds the clip name from the base name
    /// and _foot and flips _foot afterwards when the clip changes foot, so the next inserted step
    /// uses the other foot.
    /// </summary>
    public void PathAddLockingEnd(string step, bool changeFoot, float rotatePath)
    {
        this._iterativeQuaternion = this._iterativeQuaternion * Quaternion.Inverse(this.animationQueue.getAnimationMoverRotation(step + this.FootSuffix(this._foot, changeFoot)));
        if(rotatePath!=0.0f)
        {
            this._iterativeQuaternion = Quaternion.Euler(0,rotatePath,0) * this._iterativeQuaternion;
        }
        this._iterativePosition -= this._iterativeQuaternion*this.animationQueue.getAnimationMoverPosition(step + this.FootSuffix(this._foot, changeFoot));
        this.animationQueue.Insert(this.lastQueueInsertIndex, step + this.FootSuffix(this._foot, changeFoot));
        if(rotatePath != 0.0f)
        {
            AnimationQueue.QueueData pd = this.animationQueue.queueData[this.lastQueueInsertIndex];
            pd.rotation = Quaternion.Euler(0, -rotatePath, 0);
            this.animationQueue.queueData[this.lastQueueInsertIndex] = pd;
        }
        if(changeFoot)
        {
            this._foot = 1- this._foot;
        }
    }

    /* Adds a straf iteration to the path, based on net/ball position
     * */
    [HideInInspector]
    public bool startStrafing = true;
    /// <summary>
    /// Adds at most one sidestep to the end of the queue to keep the path end level with follow
    /// along netTangent. signedDotToLane is the offset from follow to the path end, measured along
    /// -netTangent. A sidestep is added only when that offset exceeds distanceFactor, the ball
    /// direction points the matching way along netTangent, and the predicted step passes the x test
    /// against xLine. The first sidestep while startStrafing is true cuts the queue with
    /// CutNow(false) and clears the flag.
    /// </summary>
    public void StrafeAlgorithm(Vector3 follow, float distanceFactor, Vector3 netTangent, Vector3 ballDirection, Vector3 netLimit, Vector3 frontVector, Vector3 ballVec)
    {
        float speed = 1.5f;

        Vector3 plPoint = this.animationQueue.GetLastPathPosition();

        Vector3 pBkwd = this.transform.right;
        pBkwd.x = 0;
        pBkwd = pBkwd.normalized;

        float signedDotToLane = Vector3.Dot(-netTangent,plPoint - follow);
        // predict next step position to avoid foot overshooting the line
        Vector3 botLsideStepPoint = this.animationQueue.GetLastPathPosition() + this.animationQueue.GetLastPathRotation() * this.animationQueue.getAnimationMoverPosition("LodA_SideMovement_RL");
        Vector3 botRsideStepPoint = this.animationQueue.GetLastPathPosition() + this.animationQueue.GetLastPathRotation() * this.animationQueue.getAnimationMoverPosition("LodA_SideMovement_LR");

        float tolFactor = 1.0f;
        // xLine is netLimit.x shifted by frontVector.x. Each flag stays true only when the
        // predicted step's x lies at or past xLine on the side frontVector.x points to: with a
        // negative frontVector.x, a predicted x above xLine clears it.
        float xLine = netLimit.x + frontVector.x * tolFactor;

        bool posLimitReachLeft = true;

        if(frontVector.x < 0)
        {
            if(botLsideStepPoint.x > xLine)
            {
                posLimitReachLeft = false;
            }
        }else
        {
            if(botLsideStepPoint.x < xLine)
            {
                posLimitReachLeft = false;
            }
        }

        bool posLimitReachRight = true;
        if(frontVector.x < 0)
        {
            if(botRsideStepPoint.x > xLine)
            {
                posLimitReachRight = false;
            }
        }else
        {
            if(botRsideStepPoint.x < xLine)
            {
                posLimitReachRight = false;
            }
        }

        bool added = false;
        if(signedDotToLane > distanceFactor && Vector3.Dot(ballDirection, netTangent) > 0  && posLimitReachLeft)
        {
            if(this.startStrafing)
            {
                this.animationQueue.CutNow(false);
                this.startStrafing = false;
            }

            this.animationQueue.Add("LodA_SideMovement_RL");
            // saturate speed of strafing
            AnimationQueue.QueueData strafeData = this.animationQueue.queueData[this.animationQueue.queueData.Count - 1];
            // Every strafe entry plays at a fixed speed of 1.5.
            strafeData.speed = speed;
            this.animationQueue.queueData[this.animationQueue.queueData.Count - 1] = strafeData;
            added = true;
        }else if(signedDotToLane < -distanceFactor && Vector3.Dot(ballDirection,netTangent) < 0  && posLimitReachRight)
        {
            if(this.startStrafing)
            {
                this.animationQueue.CutNow(false);
                this.startStrafing = false;
            }
            this.animationQueue.Add("LodA_SideMovement_LR");
            // saturate speed of strafing
            AnimationQueue.QueueData strafeData = this.animationQueue.queueData[this.animationQueue.queueData.Count - 1];
            strafeData.speed = speed;
            this.animationQueue.queueData[this.animationQueue.queueData.Count - 1] = strafeData;

            added = true;
        }

        if(added)
        {
            this.animationQueue.GenerateQueuePath();
            // Locks the path up to the new entry, then gives that entry a rotation so the path
            // ends facing ballVec, and regenerates the queue to apply it.
            this.animationQueue.LockPath(this.animationQueue.queueData.Count - 1);

            // last frame should rotate to face the ball
            Quaternion ballRotation = Quaternion.LookRotation(ballVec, Vector3.up) * Quaternion.Inverse(this.animationQueue.queuePathRotation[this.animationQueue.queueData.Count]);
            AnimationQueue.QueueData posData = this.animationQueue.queueData[this.animationQueue.queueData.Count - 1];
            posData.rotation = ballRotation;
            this.animationQueue.queueData[this.animationQueue.queueData.Count - 1] = posData;
            this.animationQueue.GenerateQueuePath();
        }
    }

    /* Adds a strafe iteration to the path
     * */
    public void PathStrafeAlgorithm(Vector3 follow, float distanceFactor)
    {
        // Adds one sidestep when the path end is more than half of distanceFactor away from follow
        // along transform.right: a positive offset adds an RL sidestep and a negative one an LR
        // sidestep. Otherwise nothing is added or regenerated. With a distanceFactor of 1.5 the
        // threshold is 0.75.
        Vector3 plPoint = this.animationQueue.GetLastPathPosition();
        float dotToLane = Vector3.Dot(this.transform.right,plPoint - follow);
        if(dotToLane > distanceFactor*0.5f)
        {
            this.animationQueue.Add("LodA_SideMovement_RL");
            this.animationQueue.GenerateQueuePath();
        }else if(dotToLane < -distanceFactor*0.5f){
            this.animationQueue.Add("LodA_SideMovement_LR");
            this.animationQueue.GenerateQueuePath();
        }
    }

    /*
     * Starts following algorithm of calcPath, including adding the first turn
     * */
    public void StartFollowAlgorithm(Vector3 follow)
    {

        // Appends the first step toward follow, starting from the queue's last pose, as a turn
        // clip when one fits the angle and as the plain movement clip otherwise.
        Vector3 lastPathVector = this.animationQueue.GetLastPathPosition();
        Quaternion lastPathRotation = this.animationQueue.GetLastPathRotation();

        // normalize rotation based on pathVec (from Turn(180) to Turn(180) with reference)
        float rotationDelta = -GetRelativeRotationDelta(follow,lastPathVector, Mathf.Repeat(lastPathRotation.eulerAngles.y+180.0f,360.0f));
        // The reference is the last yaw plus 180, wrapped into [0, 360), compared with the heading
        // from follow to the last path point, so the delta measures the turn needed to face
        // follow; a yaw of 270 gives a reference of 90.
        int turnAction = RequestTurnAction(Mathf.Abs(rotationDelta));


        int foot = this.animationQueue.GetPathLastFoot();

        string movementAnimation = this.movementBehaviors[this.currentMovementBehaviorIndex].movementAnimation;
        bool changeFoot = this.animationQueue.getAnimationChangeFoot(movementAnimation);
        
        float realRotation = 0.0f;

        bool goNextBehavior = false;
        // Under 45 degrees, the behavior advances even without a turn clip.
        if(Mathf.Abs(rotationDelta) < 45.0f)
        {
            goNextBehavior = true;
        }
        
        if(turnAction != -1)
        {
            movementAnimation = this.movementBehaviors[this.currentMovementBehaviorIndex].turnActions[turnAction].animationName;
            changeFoot = this.animationQueue.getAnimationChangeFoot(movementAnimation);
            // realRotation is the leftover yaw that the chosen turn clip does not cover, keeping
            // the delta's sign: a delta of -100 with a 90-degree turn leaves -10, and a delta of
            // 100 leaves 10. The foot is forced to the turn's side: footSide for a negative delta
            // and the other foot for a positive one.
            if(rotationDelta<0)
            {
                realRotation = rotationDelta + this.movementBehaviors[this.currentMovementBehaviorIndex].turnActions [turnAction].degrees;
                if(this.movementBehaviors[this.currentMovementBehaviorIndex].turnActions[turnAction].footSide == 0)
                {
                    foot = 0;
                }else{
                    foot = 1;
                }
            }else
            {
                realRotation = rotationDelta - this.movementBehaviors[this.currentMovementBehaviorIndex].turnActions [turnAction].degrees;
                if(this.movementBehaviors[this.currentMovementBehaviorIndex].turnActions[turnAction].footSide == 0)
                {
                    foot = 1;
                }else{
                    foot = 0;
                }
            }
            goNextBehavior = true;
        }

        // When no turn clip is chosen, the movement clip is added on the last path foot with no
        // extra yaw.
        this.animationQueue.Add(movementAnimation + this.FootSuffix(foot, changeFoot));
        if(realRotation != 0.0f)
        {
            AnimationQueue.QueueData pd = this.animationQueue.queueData[this.animationQueue.queueData.Count - 1];
            pd.rotation = Quaternion.Euler(0, realRotation, 0);
            this.animationQueue.queueData[this.animationQueue.queueData.Count - 1] = pd;
        }
        this.animationQueue.GenerateQueuePath();

        // Only a chosen turn or a small delta moves to nextBehavior, and only when one is set.
        if(goNextBehavior)
        {
            if(movementBehaviors[currentMovementBehaviorIndex].nextBehavior != -1)
            {
                currentMovementBehaviorIndex = movementBehaviors[currentMovementBehaviorIndex].nextBehavior;
            }
        }
    }

    /* Appends next follow step to current queue 
     * */
    public void FollowAlgorithm(Vector3 follow)
    {
        // Appends one more step toward follow, measuring the angle the same way as
        // StartFollowAlgorithm. Unlike it, there is no 45-degree rule, the foot is not forced by
        // the turn's side, and without a turn clip the whole delta goes onto the entry as yaw. For
        // clips that do not change foot, the foot read from the queue is flipped before the clip
        // is named.
        Vector3 lastPathVector = this.animationQueue.GetLastPathPosition();
        Quaternion lastPathRotation = this.animationQueue.GetLastPathRotation();

        // normalize rotation based on pathVec (from Turn(180) to Turn(180) with reference)
        float rotationDelta = -GetRelativeRotationDelta(follow,lastPathVector, Mathf.Repeat(lastPathRotation.eulerAngles.y+180.0f,360.0f));

        int turnAction = RequestTurnAction(Mathf.Abs(rotationDelta));
        
        int foot = this.animationQueue.GetPathLastFoot();

        string movementAnimation = this.movementBehaviors[this.currentMovementBehaviorIndex].movementAnimation;
        bool changeFoot = this.animationQueue.getAnimationChangeFoot(movementAnimation);
        
        float realRotation = 0.0f;

        bool goNextBehavior = false;

        if(turnAction != -1)
        {
            movementAnimation = this.movementBehaviors[this.currentMovementBehaviorIndex].turnActions[turnAction].animationName;
            changeFoot = this.animationQueue.getAnimationChangeFoot(movementAnimation);
            if(rotationDelta<0)
            {
                realRotation = rotationDelta + this.movementBehaviors[this.currentMovementBehaviorIndex].turnActions [turnAction].degrees;
            }else
            {
                realRotation = rotationDelta - this.movementBehaviors[this.currentMovementBehaviorIndex].turnActions [turnAction].degrees;
            }

            goNextBehavior = true;
        }else{
            realRotation = rotationDelta;
        }

        if(!changeFoot)
        {
            foot = 1-foot;
        }
        this.animationQueue.Add(movementAnimation + this.FootSuffix(foot, changeFoot));
        if(realRotation != 0.0f)
        {
            AnimationQueue.QueueData pd = this.animationQueue.queueData[this.animationQueue.queueData.Count - 1];
            pd.rotation = Quaternion.Euler(0, realRotation, 0);
            this.animationQueue.queueData[this.animationQueue.queueData.Count - 1] = pd;
        }
        this.animationQueue.GenerateQueuePath();

        if(goNextBehavior)
        {
            if(movementBehaviors[currentMovementBehaviorIndex].nextBehavior != -1)
            {
                currentMovementBehaviorIndex = movementBehaviors[currentMovementBehaviorIndex].nextBehavior;
            }
        }
    }

    /// <summary>
    /// Hands positionA to the queue's own start-point correction for the current path.
    /// </summary>
    public void CorrectPathStartPointError()
    {
        this.animationQueue.CorrectPathStartPointError(this.positionA);
    }

    /// <summary>
    /// Maps a foot and a foot-change flag to a clip suffix: with a change, foot 0 gives _RL and any
    /// other value _LR; without a change, foot 1 gives _RR and any other value _LL. So foot 0
    /// starts on R for foot-changing clips but names L for single-foot clips.
    /// </summary>
    public string FootSuffix(int foot, bool changeFoot)
    {
        if(changeFoot)
        {
            if(foot ==0)
            {
                return "_RL";
            }else
            {
                return "_LR";
            }
        }else{
            if(foot == 1)
            {
                return "_RR";
            }else
            {
                return "_LL";
            }
        }
    }
}
