/*
 * Runs an intercept quick-time sequence as a per-frame state machine. While the player keeps
 * pressing, the player slides toward a tackle point; when presses stop for timeToWait seconds, the
 * run animation freezes. Once moving and idle time together exceed miniGameTime, the player's
 * position decides the outcome: a tackle reports Intercepted and later sends the ball back, while
 * a stop reports Missed. Callers set Param, the three animation names and OnInput, then call Reset
 * and Start.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public class InterceptDirector : MonoBehaviour
{
    [SerializeField]
    private InterceptDirectorSetting setting;
    [SerializeField]
    private float timeToWait = 3;
    [SerializeField]
    private float miniGameTime;
    private float timeMove = 0;
    private float timeNoMove = 0;
    private float timeToWaitCount = 0;
    private InterceptState state = InterceptState.Move;
    private Vector3 startPlayerPosition = new Vector3();
    private Vector3 tacklePosition = new Vector3();
    private string tackleAnimName;
    private string stopAnimName;
    private string runAnimName;
    private InterceptQTEParam param;
    /// <summary>
    /// Invoked once per run, with Intercepted on a tackle or Missed on a stop; when null, nothing
    /// is reported.
    /// </summary>
    private Action<InterceptQTEStatus> onInput;

    public InterceptDirectorSetting Setting
    {
        get { return setting; }
    }
    public float TimeNoMove
    {
        get { return timeNoMove; }
    }
    public float TimeMove
    {
        get { return timeMove; }
    }
    public float MiniGameTime
    {
        get { return miniGameTime; }
    }
    public float TimeToWait
    {
        get { return timeToWait; }
    }
    public float TimeToWaitCount
    {
        get { return timeToWaitCount; }
    }
    public Action<InterceptQTEStatus> OnInput
    {
        set { onInput = value; }
    }
    public string RunAnimName
    {
        set { runAnimName = value; }
    }
    public string StopAnimName
    {
        set { stopAnimName = value; }
    }
    public string TackleAnimName
    {
        set { tackleAnimName = value; }
    }

    /// <summary>
    /// Without a Reset the countdown starts at zero, so the first moving frame switches to NoMove.
    /// A SetDifficulty after Reset reaches the countdown only at the next press.
    /// </summary>
    public void Reset()
    {
        timeMove = 0;
        timeNoMove = 0;
        state = InterceptState.Move;
        timeToWaitCount = timeToWait;
    }

    /// <summary>
    /// Higher difficulty shortens the grace time. With MinWaitTime 1 and MaxWaitTime 3, an input of
    /// 0.25 gives 1 + 2 * 0.75 = 2.5 seconds and 1 gives 1; the input is not clamped.
    /// </summary>
    public void SetDifficulty(float iValue01)
    {
        timeToWait = setting.MinWaitTime + (setting.MaxWaitTime - setting.MinWaitTime) * (1 - iValue01);
    }

    public InterceptQTEParam Param
    {
        set { param = value; }
    }

    void Awake()
    {
        Stop();
    }

    /// <summary>
    /// Reads param, so Param must be set first. With realPassDuration 2 and tackleDuration 0.5 the
    /// minigame lasts 1.5 seconds, leaving the last 0.5 for the tackle.
    /// </summary>
    public void Start()
    {
        enabled = true;

        startPlayerPosition = param.player.transform.position;
        miniGameTime = param.realPassDuration - param.tackleDuration;
        tacklePosition = param.realTrajectoryCenter + (param.trajectoryPerpendicular * param.tackleRadius);
    }

    public void Stop()
    {
        enabled = false;
    }

    void MoveMethod()
    {
        timeMove += Time.deltaTime;
        MovePlayer();
        InputDetector();
        Countdown();
    }

    void NoMoveMethod()
    {
        timeNoMove += Time.deltaTime;
        NoMovePlayer();
        InputDetector();
        Countdown();
    }

    void Update()
    {
        // Tackle and StopPlayer each last one frame, so the callback and animation fire once
        // before the state moves to StopBall or End.
        switch (state)
        {
            case InterceptState.NoMove: NoMoveMethod(); break;
            case InterceptState.Move: MoveMethod(); break;
            case InterceptState.Tackle:
                if (onInput != null)
                    onInput(InterceptQTEStatus.Intercepted);
                PlayAnim(tackleAnimName);
                state = InterceptState.StopBall;
                timeMove += Time.deltaTime;
                break;
            case InterceptState.StopPlayer:
                if (onInput != null)
                    onInput(InterceptQTEStatus.Missed);
                PlayAnim(stopAnimName);
                state = InterceptState.End;
                break;
            case InterceptState.StopBall:
                timeMove += Time.deltaTime;
                StopBall();
                break;
            case InterceptState.End:
            default: break;
        }
    }

    void Countdown()
    {
        timeToWaitCount -= Time.deltaTime;

        if (timeToWaitCount <= 0 && state == InterceptState.Move)
        {
            state = InterceptState.NoMove;
        }
    }

    void InputDetector()
    {
        // A press on the frame the final state was chosen sets Move again; the next frame's check
        // then picks the final state anew.
        if (InputFilter.GetInstance().DetectPress())
        {
            state = InterceptState.Move;
            timeToWaitCount = timeToWait;
        }
    }

    void LateUpdate()
    {
        // Time.deltaTime is scaled, so slow motion also slows both timers. With miniGameTime 1.5
        // and DisplaceForTimeScale 0.5, the scale is 0.35 from 0.75 to 1.5 seconds and 1
        // otherwise.
        float timer = timeNoMove + timeMove;
        Time.timeScale = (timer <= miniGameTime && timer >= miniGameTime - (miniGameTime * setting.DisplaceForTimeScale)) ? 0.35f : 1f;
    }

    void CheckFinalState(InterceptState iState)
    {
        // When time runs out, it is a tackle only if the player is on tacklePosition (within
        // Vector3 equality tolerance). Otherwise the player stops.
        state = (timeNoMove + timeMove > miniGameTime) ? (param.player.transform.position == tacklePosition ? InterceptState.Tackle : InterceptState.StopPlayer) : iState;
    }

    void NoMovePlayer()
    {
        param.player.animation[runAnimName].speed = 0;
        CheckFinalState(InterceptState.NoMove);
    }

    float GetTimeToTackle(float iTime)
    {
        return iTime / miniGameTime;
    }

    void MovePlayer()
    {
        param.player.animation[runAnimName].speed = 1;
        // Lerp clamps the fraction to 0..1, so the player rests on tacklePosition only after
        // miniGameTime seconds of moving. With miniGameTime 1.5 and 0.5 seconds idle, timeMove is
        // about 1.0 at the end, the fraction is 0.67, and the outcome is StopPlayer.
        float time = GetTimeToTackle(timeMove);
        param.player.transform.position = Vector3.Lerp(startPlayerPosition, tacklePosition, time);
        CheckFinalState(InterceptState.Move);
    }

    void PlayAnim(string animName)
    {
        param.player.animation.Stop();
        param.player.animation.clip = param.player.animation[animName].clip;
        param.player.animation.clip.wrapMode = WrapMode.Once;
        param.player.animation.Play();
    }

    void StopBall()
    {
        // timeMove keeps growing after the tackle, so the ball is reversed at half its speed once
        // the whole pass duration has elapsed.
        if (timeMove > param.realPassDuration)
        {
            BallForcesSystem ballFS = param.ball.GetComponent<BallForcesSystem>();
            Vector3 velocity = ballFS.GetVelocityMagnitude() * -ballFS.GetVelocityNormalized();
            ballFS.StopSystem();
            ballFS.StartSystem(velocity * 0.5f, Vector2.zero, Vector3.zero);
            state = InterceptState.End;
        }
    }

    [Conditional("UNITY_EDITOR")]
    private void DebugIntercept()
    {
        Drawing.WireDiscDebug(param.player.transform.position + Vector3.up, Vector3.up, param.tackleRadius, Color.blue);
        Drawing.WireDiscDebug(param.opponentReceiver.transform.position + Vector3.up, Vector3.up, param.receiverRadius, Color.yellow);
        Drawing.WireDiscDebug(param.opponentWithBall.transform.position + Vector3.up, Vector3.up, param.shootRadius, Color.red);
    }

    private enum InterceptState
    {
        NoMove, Move, Tackle, StopBall, StopPlayer, End
    }
}
