/*
 * Runs a loading screen: callers store a behaviour id, scene, texture and target state in static
 * fields before the scene holding this component loads, Awake builds the behaviour from them, and
 * the Start coroutine waits for external locks, loads the scene asynchronously and ends the
 * behaviour. LevelLoaded then calls EvolveFSMState after the level load to move the FSM on.
 */
using UnityEngine;
using System.Collections;
using Loader;

public class Loading : MonoBehaviour 
{
    private LoadingBehaviour loadingBehaviour;
    private static int behaviourId = -1;
    private static int callerClassId = -1;
    private static string sceneToLoad = string.Empty;
    private static string stateToLoad = string.Empty;

    /// <summary>
    /// Count of outstanding Lock calls; Start keeps waiting while it is above zero, so each Lock
    /// needs a matching Unlock.
    /// </summary>
    private static int externalOperations = 0;
    private static int[] menuContentsToShow;
    private static System.Action OnUILoadingVisible;

    private static string loadingTex = string.Empty;

    public static void Lock()
    {
        externalOperations += 1;
    }

    public static void Unlock()
    {
        externalOperations -= 1;
    }

    public static void SetBehaviour(int bhvId, int classId, string texName)
    {
        SetBehaviour(bhvId, classId, string.Empty, texName, string.Empty);
    }
    
    /// <summary>
    /// Overwrites all five settings; the three-argument overload passes empty scene and state, so
    /// Start loads no scene and EvolveFSMState calls Evolve rather than ChangeState.
    /// </summary>
    public static void SetBehaviour(int bhvId, int classId, string scene, string texName, string state)
    {
        behaviourId = bhvId;
        callerClassId = classId;
        sceneToLoad = scene;
        stateToLoad = state;
        loadingTex = texName;
    }

    public static void SetBehaviour(int bhvId, int classId, string scene, string texName, string state, params int[] menuContents)
    {        
        menuContentsToShow = menuContents;
        SetBehaviour(bhvId, classId, scene, texName, state);
    }

    public static void SetOnUILoadingVisibleAction(System.Action OnUILoadingVisibleAction)
    {
        OnUILoadingVisible = OnUILoadingVisibleAction;
    }

    public static void UnsetBehaviour()
    {
        LoadingBehaviour.Destroy();
    }

    void Awake()
    {
        loadingBehaviour = LoadingBehaviour.Create(behaviourId, callerClassId);
        
        if (OnUILoadingVisible != null)
        {
            loadingBehaviour.Init(menuContentsToShow, OnUILoadingVisible, loadingTex);
        }
        else
        {
            loadingBehaviour.Init(menuContentsToShow, loadingTex);
        }

        // Only these two are cleared, so the next loading screen does not reuse them; the other
        // settings stay until SetBehaviour is called again.
        OnUILoadingVisible = null;
        menuContentsToShow = null;
    }

	private IEnumerator Start()
    {
        loadingBehaviour.StartOperation();

        // Yielding null lets one frame pass between StartOperation and StartedOperation.
        yield return null;

        loadingBehaviour.StartedOperation();

		while (externalOperations > 0)
		{
            yield return loadingBehaviour.OnGoingOperation();
		}

        UnityEngine.AsyncOperation async = null;

        if (sceneToLoad != string.Empty)
        {
		    async = Application.LoadLevelAsync(sceneToLoad);
        }

        if (sceneToLoad != string.Empty)
        {
		    while (!async.isDone)
		    {
                yield return loadingBehaviour.OnGoingOperation();
		    }
        }

        loadingBehaviour.EndOperation();
	}

    /// <summary>
    /// Reads and clears stateToLoad so a target state is used only once; an empty value means
    /// advance to the next state.
    /// </summary>
    public static void EvolveFSMState()
    {
        string state = stateToLoad;
        stateToLoad = string.Empty;

        if (state == string.Empty)
        {
            FSM.Instance.Evolve();
        }
        else
        {
            FSM.Instance.ChangeState(state);
        }
    }

    void OnDestroy()
    {
        loadingBehaviour.Reset();
        UnsetBehaviour();
    }
}
