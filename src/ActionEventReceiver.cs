/*
 * On Start, picks a training message displayer when an enhanced or challenge training is scheduled
 * and a match displayer otherwise. It hooks that displayer to the action monitor's OnEvent, so
 * each archived event can produce an in-game message. It then disables itself. OnDestroy removes
 * the same handler.
 */
using UnityEngine;
using UIMenu;

public class ActionEventReceiver : MonoBehaviour
{
	private ActionMonitor actionMonitor;
	
	private MessagesDisplayer messageDisplayer;
	private UIInGameMessageManager inGameManager;
	
	private void Start()
	{
		inGameManager = UIController.Menu.GetMenuContent<InGameMessageContent>("InGameMessageContent".GetHashCode()).IngameMessageManager;
		
		// Disable testing messages when in training game.
		if (ScheduledEnhancedTraining.Instance.IsScheduled || ScheduledChallengeTraining.Instance.IsScheduled)
		{
			messageDisplayer = new TrainingMessageDisplayer(inGameManager);
		}
		else
		{
			messageDisplayer = new MatchMessageDisplayer(inGameManager);
		}
		
		actionMonitor = GameplayComponents.Instance.GetObjectComponent<ActionMonitor>(StaticConf.GameComponentsID.ActionMonitor);
		actionMonitor.OnEvent += messageDisplayer.OnEvent;
		
		enabled = false;
	}
	
	/// <summary>
	/// Goes through whichever displayer Start chose, so it needs Start to have run first.
	/// </summary>
	public void Message(string info, string val, string messageAnimKey, bool isRecorod)
	{
		messageDisplayer.Message(info, val, messageAnimKey, isRecorod);
	}
	
	void OnDestroy()
	{
		actionMonitor.OnEvent -= messageDisplayer.OnEvent;
		actionMonitor = null;
		inGameManager = null;
		messageDisplayer = null;
	}
}
