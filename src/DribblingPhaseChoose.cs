/*
 * Choice phase of the dribbling sequence. On setup it configures and shows the in-game countdown,
 * which starts white and pulses red. Its per-frame step does nothing, so this phase never calls
 * its finish callback itself.
 */
using UnityEngine;

public class DribblingPhaseChoose : IDribblingPhase
{
	private float animationDuration = 0f;
	private float slowMotionFactor = 1f;
	
	public float AnimationDuration
	{ set { animationDuration = value;}}
	public float SlowMotionFactor
	{ set { slowMotionFactor = value;}}
	
	public DribblingPhaseChoose()
	{
	}
	
	public override void SetupPhase()
	{
		UIMenu.InGameTimerContent menuContent = UIController.Menu.GetMenuContent<UIMenu.InGameTimerContent>("InGameTimerContent".GetHashCode());
		menuContent.StartColor = Color.white;
		menuContent.PulseColor = Color.red;
		menuContent.digitType = UIMenu.InGameTimerType.DOUBLEDIGIT;
		// The countdown scales with slow motion. A 2 s animation at factor 1.5 shows 3 s, and with
		// neither setter called it is 0 × 1 = 0.
		menuContent.TimeVal = animationDuration*slowMotionFactor;
		menuContent.TimeValStartPulseAnimation = 0.8f;
		UIController.Menu.ShowContents(new int[]{"InGameTimerContent".GetHashCode()});
	}
	
	public override void ExecutePhase()
	{
	}
}
