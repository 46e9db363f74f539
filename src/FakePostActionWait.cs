/*
 * Holds gameplay locked for a fixed delay after a game event that matches a mask, while an action
 * is running. Start fetches the shared components and hooks action begin and end. Each action
 * begin subscribes this instance to events under endConditionsMask, so SetEndConditionsMask must
 * be called before the action starts to take effect. Each matching event locks under this
 * instance's ID and starts a coroutine that unlocks after waitTime.
 */
using UnityEngine;

public class FakePostActionWait : MonoBehaviour
{
    private FootballGameEvents gameEvents = null;
    private ActionController	actionController;
    private WaitUtils waitUtils;

    private float waitTime = 1.5f;
    

    private int endConditionsMask;

    void Start()
    {
        gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
        actionController = GameplayComponents.Instance.GetObjectComponent<ActionController>(StaticConf.GameComponentsID.ActionController);
        actionController.OnActionBegin  += OnActionBegin;
        actionController.OnActionEnd    += OnActionEnd;

        waitUtils = GameplayComponents.Instance.GetObjectComponent<WaitUtils>(StaticConf.GameComponentsID.WaitUtils);
        
        //Skip wait in case of schema
        if (ScheduledEnhancedTraining.Instance.IsScheduled || ScheduledChallengeTraining.Instance.IsScheduled)
        {
            // A zero waitTime makes OnGameEvent skip the lock entirely.
            waitTime = 0;
        }

        // The handlers registered above keep firing after disabling; only Update-style callbacks
        // stop.
        enabled = false;
    }

    
    public void SetEndConditionsMask(int mask)
    {
        endConditionsMask = mask;
    }

    private void OnActionBegin(int actionId, BaseActionParam actionParam)
    {
        gameEvents.Subscribe(GetInstanceID(), endConditionsMask, OnGameEvent);
    }

    private void OnActionEnd(int actionId, BaseActionParam actionParam)
    {
        gameEvents.Unsubscribe(GetInstanceID());
    }

    public void OnGameEvent(GameEvent gameEvent, object eventParam)
    {
        if(waitTime > 0)
        {
            LockComponents.Instance.Lock(GetInstanceID());
            StartCoroutine(waitUtils.Wait(waitTime, Unlock));
        }
    }
    
    void Unlock()
    {
        LockComponents.Instance.Unlock(GetInstanceID());
    }

    void OnDestroy()
    {
        // Guards against Start never having run.
        if (gameEvents != null)
        {
            gameEvents.Unsubscribe(GetInstanceID());
            gameEvents = null;
        }

        if (actionController != null) {
            actionController.OnActionBegin  -= OnActionBegin;
            actionController.OnActionEnd    -= OnActionEnd;
        }
    }
}
