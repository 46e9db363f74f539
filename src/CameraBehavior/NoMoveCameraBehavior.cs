/*
 * Calls OnBehaviorFinishCkb on activation without moving the camera.
 */
using UnityEngine;

namespace CameraBehavior
{
	[System.Serializable]
	public class NoMoveCameraBehavior : FreeCameraBehavior
	{
  protected override void OnActivatedImpl()
  {
    OnBehaviorFinishCkb();
  }
  	}
}
