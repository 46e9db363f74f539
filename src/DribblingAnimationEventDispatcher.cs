/*
 * Relays named, parameterless methods to callbacks that other code assigns. Each private method
 * checks its callback and calls it, so an unset callback makes that event a no-op. Each setter
 * replaces the stored delegate rather than adding to it. The methods can be reached by name, as
 * Unity animation events and SendMessage do. The two name constants spell the names of the start
 * and stop area methods.
 */
using UnityEngine;
using System;

public class DribblingAnimationEventDispatcher : MonoBehaviour
{
    private Action<DribblingInfo.DRIBBLING_ACTION_STATE> onStartCorrectDribblingArea = null;
    public Action<DribblingInfo.DRIBBLING_ACTION_STATE> OnStartCorrectDribblingArea { set { onStartCorrectDribblingArea = value; } }

    private Action<DribblingInfo.DRIBBLING_ACTION_STATE> onStopCorrectDribblingArea = null;
    public Action<DribblingInfo.DRIBBLING_ACTION_STATE> OnStopCorrectDribblingArea { set { onStopCorrectDribblingArea = value; } }

    private Action onTackleSuccess = null;
    public Action OnTackleSuccess { set { onTackleSuccess = value; } }

    private Action onDribblingFinished = null;
    public Action OnDribblingFinished { set { onDribblingFinished = value; } }

    private Action onDribblingStart = null;
    public Action OnDribblingStart { set { onDribblingStart = value; } }

    private Action onShootPhaseBegin = null;
    public Action OnShootPhaseBegin { set { onShootPhaseBegin = value; } }

    /// <summary>
    /// Each string equals the name of the method below that it refers to, so renaming either method
    /// without updating its constant breaks any by-name lookup.
    /// </summary>
    public static readonly string StartCorrectDribblingAreaName = "StartCorrectDribblingArea";
    public static readonly string StopCorrectDribblingAreaName = "StopCorrectDribblingArea";

    void Awake()
    {
        // Disabling the component stops Unity's per-frame callbacks, but the methods below can
        // still be called directly.
        this.enabled = false;
    }

    /// <summary>
    /// The start of the area always reports CORRECT to its callback.
    /// </summary>
    void StartCorrectDribblingArea()
    {
        if (onStartCorrectDribblingArea != null)
            onStartCorrectDribblingArea(DribblingInfo.DRIBBLING_ACTION_STATE.CORRECT);
    }

    void StopCorrectDribblingArea()
    {
        // The stop callback always receives LATE, not CORRECT.
        if (onStopCorrectDribblingArea != null)
            onStopCorrectDribblingArea(DribblingInfo.DRIBBLING_ACTION_STATE.LATE);
    }

    void TackleEvent()
    {
        if (onTackleSuccess != null)
            onTackleSuccess();
    }
    void DribblingSuccessFinished()
    {
        if (onDribblingFinished != null)
            onDribblingFinished();
    }
    
    void StartDribbling()
    {
        if (onDribblingStart != null)
            onDribblingStart();
    }

    void ShootBegan()
    {
        if (onShootPhaseBegin != null)
			onShootPhaseBegin();
    }

}
