/*
 * Shows either a play-turn control or a wait-for-turn control, chosen from a slot status. Presses
 * of the play button go to a callback set through the write-only OnPlayTurnCallback property.
 */
using System;
using UnityEngine;

public class MatchPlayTurn : MonoBehaviour
{
	#pragma warning disable
	[SerializeField]
	private GameObject PlayTurnGO;
	
	[SerializeField]
	private GameObject waitTurnGO;
	#pragma warning restore

	private Action onPlayTurnCallback;

	public Action OnPlayTurnCallback
	{
		set { onPlayTurnCallback = value; }
	}

	#pragma warning disable
	public void OnButtonPlayTurnPressed()
	{
		if (onPlayTurnCallback != null) onPlayTurnCallback();
	}
	#pragma warning restore
	
	public void ShowInfo(Multiplayer.ServerSlotStatus state)
	{
		bool playActive = true;
		// Only UPDATED shows the waiting object; ACTIVE and every other status show the play
		// object.
		if (state == Multiplayer.ServerSlotStatus.UPDATED) playActive = false;
		
		gameObject.SetActive(true);
		
		PlayTurnGO.SetActive(playActive);
		waitTurnGO.SetActive(!playActive);
	}
}
