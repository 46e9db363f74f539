using UnityEngine;

/// <summary>
/// This class reprezent a Lever in a scene, it handles logic for manipulate lever, play exibited animation,
/// rise up the events that inform if the lever was broken or pull down without space for pulling trough the game           
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Lever : MonoBehaviour
{	
	[SerializeField] private Swipe swipe;			// Hold reference of the swipe tool
	[SerializeField] private Animation anim;		// Hold reference of the Animation for lever
	
	// anim names for fast change, each has to be exhibted in  animation of the class
	[SerializeField] private string pullDownAnimName = "PullDown";
	[SerializeField] private string pullDownBreakAnimName = "PullDownBreak";
	private bool freePull;
	private bool leverLocked;

	// Exibited events
	public event System.Action LeverPulledEvent;
	public event System.Action LeverPulledBreakEvent;

	public bool FreePull
	{
		get{return freePull;}
		set{freePull = value;}		
	}

	public bool LeverLocked
	{
		get{return leverLocked;}
		set{leverLocked = value;}		
	}

	private void Start()
	{		
		leverLocked = false;
		freePull = false;
		
		// We need special layver for another clicking logic and for filtering other objects from touching when we do swipes,
		// it is too quick, so we need to block all raycaster by layers, that are not model or part of model
		swipe.SetLayerMask(LayerMask.NameToLayer("SlotMachineLever"));
	}
	
	
	private void Update()
	{		
		// Runs on every frame while the swipe reports Down, so each of those frames is counted as
		// a new pull attempt.
		if (Swipe.Direction.Down == swipe.swipeDirection)
		{	
			// A free pull is checked first, so it short-circuits and no ticket is spent; a locked
			// lever never spends one.
			if(!leverLocked && (freePull || GameLogic.GameInfo.UseConsumable("eventTicket".GetHashCode())))
			{								
				//Free pull or consumable has been used so play correct anim and raise correct event
				freePull = false;
				anim.Play(pullDownAnimName);
				if (LeverPulledEvent != null) LeverPulledEvent();				
			}
			else
			{
				// Play broken anim because the lever is locked or we don't have consumable
				anim.Play(pullDownBreakAnimName);
				if (LeverPulledBreakEvent != null) LeverPulledBreakEvent();
			}
		}
	}

}
