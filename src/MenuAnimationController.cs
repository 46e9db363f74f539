/*
 * Wraps the PlayerMenuAnimation component on the player's first configuration, passing play, stop
 * and idle rotation calls through and exposing the component's state. Of the constructor's
 * arguments, only the player is used.
 */
using UnityEngine;

public class MenuAnimationController
{
	public MenuAnimationController( PlayerManager.PlayerCachedData player, 
								   PlayerManager.PlayerCachedData teammates, 
								   PlayerManager.PlayerCachedData opponents,
								   PlayerManager.PlayerCachedData teamGoalkeeper,
								   PlayerManager.PlayerCachedData opponentGoalkeeper )
	{
		this.player = player;

		// Fetched once here, so every later call goes to this single component.
		playerMenuAnim = this.player.configs[0].GetComponent<PlayerMenuAnimation>();
	}

	public void PlayAnimation(PlayerMenuAnimation.MenuAnimations anim)
	{
		this.playerMenuAnim.PlayAnimation(anim);
	}
	
	public void StopAnimation()
	{
		this.playerMenuAnim.StopAnimation();
	}

	public void EnableIdleRotation()
	{
	    this.playerMenuAnim.IdleRotateEnable();
	}
	
	public void DisableIdleRotation()
	{
	    this.playerMenuAnim.IdleRotateDisable();
	}
	
	public bool IsIdleRotationEnabled
	{
		get
		{
			// Reads the component's enabled flag rather than a value specific to rotation.
			return this.playerMenuAnim.enabled;
		}
	}

	public PlayerMenuAnimation.MenuAnimations PlayingAnimation
	{
		get
		{
			// Returns whatever animation the component reports as playing.
			return this.playerMenuAnim.PlayingAnimation;
		}
	}

	// VARIABLES ------------------------
	
	PlayerManager.PlayerCachedData player;
	
	Vector3 playerPos;
	Vector3 camPos;
	
	PlayerMenuAnimation playerMenuAnim;
}
