/*
 * Switches the scene camera's behavior by mode. Awake fetches the player's PlayerConfiguration
 * once. ChangeMode then passes a behavior name, Camera.main and a player target to the behavior
 * manager and enables camerasManager. The head and face modes track targetHead, and all other
 * modes track targetWaist.
 */
using UnityEngine;

public class PlayerCameraManager : MonoBehaviour 
{
	public enum PlayerCameraManagerMode {
		NGDefault,
		NGHead,
		NGFace,
		NGBody,
		NGBodyUp,
		NGBack,
		MenuBody,
		MenuFoot,
		MenuTrick
	}
	
	[SerializeField]
	CamerasManager camerasManager;
	PlayerConfiguration player;
	
	void Awake()
	{
		GameObject playerGameObject = MatchResourcesManager.Instance.GetObjectByID("Player");
		player = playerGameObject.GetComponent<PlayerConfiguration>();
		// The GameObject is handed back through ReleaseObject right away, and only the
		// PlayerConfiguration reference is kept.
		MatchResourcesManager.Instance.ReleaseObject(playerGameObject);
	}
	
	public void ChangeMode(PlayerCameraManagerMode mode)
	{
		// The name string in each case equals the enum member's name. A value that matches no case
		// sets no behavior but still enables camerasManager.
		switch(mode)
		{
		case PlayerCameraManagerMode.NGDefault:
			camerasManager.behaviorManager.SetActiveBehavior("NGDefault", Camera.main, null, player.targetWaist);
			break;
		case PlayerCameraManagerMode.NGBack:
			camerasManager.behaviorManager.SetActiveBehavior("NGBack", Camera.main, null, player.targetWaist);
			break;
		case PlayerCameraManagerMode.NGBody:
			camerasManager.behaviorManager.SetActiveBehavior("NGBody", Camera.main, null, player.targetWaist);
			break;
		case PlayerCameraManagerMode.NGBodyUp:
			camerasManager.behaviorManager.SetActiveBehavior("NGBodyUp", Camera.main, null, player.targetWaist);
			break;
		case PlayerCameraManagerMode.NGHead:
			camerasManager.behaviorManager.SetActiveBehavior("NGHead", Camera.main, null, player.targetHead);
			break;
		case PlayerCameraManagerMode.NGFace:
			camerasManager.behaviorManager.SetActiveBehavior("NGFace", Camera.main, null, player.targetHead);
			break;
		case PlayerCameraManagerMode.MenuTrick:
			camerasManager.behaviorManager.SetActiveBehavior("MenuTrick", Camera.main, null, player.targetWaist);
			break;
		case PlayerCameraManagerMode.MenuBody:
			camerasManager.behaviorManager.SetActiveBehavior("MenuBody", Camera.main, null, player.targetWaist);
			break;
		case PlayerCameraManagerMode.MenuFoot:
			camerasManager.behaviorManager.SetActiveBehavior("MenuFoot", Camera.main, null, player.targetWaist);
			break;
		}
		
		camerasManager.enabled = true;
	}
	
	public CameraBehavior.FreeCameraBehavior ActiveBehaviour {
		get {
			return camerasManager.behaviorManager.ActiveBehaviour;
		}
		
	}
	
	public int ActiveBehaviourID {
		get {
			return camerasManager.behaviorManager.ActiveBehaviour.ID;
		}
	}
	
}
