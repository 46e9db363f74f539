/*
 * Turns on the challenge timer display in the training info menu and ends at once.
 */
using UnityEngine;

public class StartChallengeTimerCommand : BaseCommand 
{
	//Senza CreateAssetMenu
	public static StartChallengeTimerCommand Create()
	{
		return ScriptableObject.CreateInstance<StartChallengeTimerCommand>();
	}

	protected override void Execute_pv()
	{
        // The timer is reset only when it is not already running, so running this command again
        // during a challenge keeps the time already counted.
        if (!GameLogic.GameTimerHUB.Instance.IsTimerRunning(GameTimerComponentsInfo.ComponentsID.CHALLENGE))
        {
            GameLogic.GameTimerHUB.Instance.ResetTimer(GameTimerComponentsInfo.ComponentsID.CHALLENGE);
        }

		UIController.Menu.GetMenuContent<UIMenu.TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode()).ChallengeTimerUI = true;
        commandEndCallback();
	}

    //interrompe tutto
	protected override void Interrupt_pv()
	{
        base.Interrupt_pv();
	}
}
