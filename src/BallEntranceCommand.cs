/*
 * Runs the ball-entrance minigame within the shoot flow and finishes only when the minigame
 * reports back. Execute_pv initialises MinigameManager with the pooled ball, its BallForcesSystem,
 * the ShootParam difficulty and OnEndBallEntrance as callback. It then starts the minigame and
 * swaps the select-foot UI for the minigame UI. The callback writes the entrance force into the
 * ShootParam and ends the command.
 */
using UnityEngine;


public class BallEntranceCommand : BaseCommand
{
	public static new BallEntranceCommand Create()
	{
		return ScriptableObject.CreateInstance<BallEntranceCommand>();
	}
	
	protected override void Execute_pv()
	{
		// Explicit cast: a parameters object of another type throws InvalidCastException here.
		ShootParam param = (ShootParam)parameters;

		// Setup
		SetupMinigame(param.minigameDifficulty);
		
		MinigameManager minigameManager = GameplayComponents.Instance.GetObjectComponent<MinigameManager>(StaticConf.GameComponentsID.MinigameManager);
		
		minigameManager.PerformMinigame();

		// UI
		ShowUI();
	}
	
	protected void SetupMinigame(float difficulty)
	{
		MinigameManager minigameManager = GameplayComponents.Instance.GetObjectComponent<MinigameManager>(StaticConf.GameComponentsID.MinigameManager);
		
		GameObject ballGameObject = MatchResourcesManager.Instance.GetObjectByID("Ball");
		MatchResourcesManager.Instance.ReleaseObject(ballGameObject);
		
		minigameManager.Init(ballGameObject, ballGameObject.GetComponent<BallForcesSystem>(), OnEndBallEntrance, difficulty);
		
	}
	
	private void OnEndBallEntrance(Vector3 entranceForce)
	{
		ShootParam param = (ShootParam)parameters;
		param.ball_entrance_force = entranceForce;
		
		// Continue shoot flow command
		commandEndCallback();
	}
	
	protected override void Interrupt_pv ()
	{
		base.Interrupt_pv();
	}
	
	protected void ShowUI()
	{
		// Hide select foot content
		UIController.Menu.HideContents("SelectFootContent".GetHashCode());
		
		// Show minigame ball entrance content
		UIController.Menu.ShowContents("MinigameBallEntranceContent".GetHashCode());
	}
}
