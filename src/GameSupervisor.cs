/*
 * Sits between the match GUI and GameLoop. Its public methods forward start, pause, continue and
 * stop to the loop. It also handles restart, quit and skip, where skip lowers the timing plugin's
 * delay. It observes FSM state hashes and maps known states to a GUI callback kept in showGui.
 * Unity calls OnGUI each GUI pass, which draws that callback's buttons. The buttons execute the
 * command properties assigned from outside.
 */
using System;

using UnityEngine;
using ObjectsPool;

public class GameSupervisor : MonoBehaviour, IObserver<int>
{
    public GameLoop gameLoop;
    
	private MatchSimulator.Simulator simulator;
	
	private IDisposable fsmUnsubscriber;        
    private bool skipMatch = false;
    
    // dialog callback
    private Action showGui = null;
    
    /// <summary>
    /// Only code outside this class can set these, and they must be set before the matching button
    /// is pressed.
    /// </summary>
    public GameCommand StartCommand { private get; set; }       
    public GameCommand ContinueCommand { private get; set; }
    public GameCommand RestartCommand { private get; set; }
    public GameCommand QuitCommand { private get; set; }
    public GameCommand SkipCommand { private get; set; }
    

    void IObserver<int>.OnNext(int stateHash)
    {
        // Each branch compares the incoming hash with the hash of a state name; unknown hashes
        // leave showGui unchanged.
        if(stateHash == "match_start".GetHashCode()) {
            showGui = null;
        }
        else if(stateHash == "match_pause".GetHashCode()) {
			OnPause();
        }
        else if(stateHash == "match_end".GetHashCode()) {
            showGui = null;
        }
        else if(stateHash == "commentary".GetHashCode()) {
            OnMatch();
        }
        else if(stateHash == "action".GetHashCode()) {
            showGui = null;
        }
    }
	
    void IObserver<int>.OnCompleted()
    {
    }
 
    void IObserver<int>.OnError(Exception e)
    {
    }

    void Start()
    {
        fsmUnsubscriber = FSM.Instance.Subscribe(this);
        // Unity does not call OnGUI on a disabled behaviour, so no buttons appear until this
        // component is enabled again.
        enabled = false;
    }
    
    void OnDestroy()
    {
        if(fsmUnsubscriber != null)
        {
            fsmUnsubscriber.Dispose();
            fsmUnsubscriber = null;
        }        
    }
    
    public void InitGame(MatchSimulator.Simulator simulator)
    {
		this.simulator = simulator;
        
        // Restores the normal delay and clears the skip flag, undoing any earlier SkipMatch.
        SetTiming(0.11f);
        skipMatch = false;
        
        gameLoop.InitGame(simulator);
    }
    
    public void QuitGame()
    {
        GameObject stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
        ManagedObject.SetActive(stadium, false);
        MatchResourcesManager.Instance.ReleaseObject(stadium);
        
        skipMatch = false;
        gameLoop.enabled = false;
    }
    
    public void StartGame()
    {
        gameLoop.StartGame();
    }

    public void PauseGame()
    {
        gameLoop.PauseGame();
    }
    
    public void ContinueGame()
    {
        gameLoop.ContinueGame();
    }

    public void StopGame()
    {
        gameLoop.StopGame();
	}
	
    public void RestartGame()
	{
        // The loop is stopped before re-initialising, so Update does not run against a half-reset
        // controller.
        gameLoop.enabled = false;
		InitGame(simulator);
	}
	
	public void SkipMatch()
	{
		skipMatch = true;
		// With a delay of 0.001 s, the timing plugin finishes after about one frame.
		SetTiming(0.001f);
		
		gameLoop.SkipGame();
        // SkipGame clears the break state, then ContinueGame re-enables the loop so play runs to
        // the end.
        gameLoop.ContinueGame();
	}
	
	public void SetTiming(float timing)
	{
		// Fetches the shared timing plugin by its component id.
		GamePluginMatchTiming gamePluginMatchTiming = GameplayComponents.Instance.GetObjectComponent<GamePluginMatchTiming>(StaticConf.GameComponentsID.MatchTiming);
		gamePluginMatchTiming.SetMatchTiming(timing);
	}
    
    // callbacks fsm
    
    private void OnInit()
    {
        showGui = OnInitGUI;
    }
    
    private void OnPause()
    {
        showGui = OnPauseGUI;
    }
    
    private void OnStop()
    {
        showGui = OnStopGUI;
    }
    
    private void OnMatch()
    {
        showGui = OnMatchGUI;
    }
    
    void OnGUI()
    {
        if(showGui != null)
            showGui();
    }
    
    private void OnInitGUI()
    {
        if(GUI.Button(new Rect(Screen.width - 100, Screen.height - 100, 100, 100), "Inizia"))
        {
            showGui = null;
            StartCommand.Execute();
        }
    }
    
    private void OnMatchGUI()
    {
    }
    
    private void OnPauseGUI()
    {
        // The Auto button is hidden once a skip is in progress.
        if(!skipMatch && GUI.Button(new Rect(Screen.width - 400, Screen.height - 100, 100, 100), "Auto"))
        {
            showGui = null;
            SkipCommand.Execute();
        }
    }
    
    private void OnStopGUI()
    {
        if(GUI.Button(new Rect(Screen.width - 100, Screen.height - 100, 100, 100), "Menu"))
        {
            showGui = null;
            QuitCommand.Execute();
            // After quitting, the FSM is moved to the menu loading state.
            FSM.Instance.ChangeState("loading_game_menu");
        }
        if(GUI.Button(new Rect(Screen.width - 200, Screen.height - 100, 100, 100), "Ricomincia"))
        {
            showGui = null;
            RestartCommand.Execute();
        }
    }  
}
