/*
 * Each logic update moves one randomly chosen slider along a 0–1 ping-pong, and a checkpoint
 * reports the in-range result and stops updates.
 */
using UnityEngine;
using UIMenu;

public class ThreeGaugePingPongMiniGame : ThreeGaugeMiniGame {
	public override void CheckPoint ()
	{
		base.CheckPoint();
		finished(inRange);
		enabled = false;
	}
	
	public override void UpdateLogic ()
	{
		if(enabled) {
			index = Random.Range(0, slider.Length);
			slider[index].Value = Mathf.PingPong(time, 1f);
			time += Time.fixedDeltaTime;
		}
	}
}
