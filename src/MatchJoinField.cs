/*
 * Shows either a join control or a waiting-for-join control for a match. Presses of the join
 * button go to a callback set through the write-only OnJoinCallback property.
 */
using System;
using UnityEngine;

public class MatchJoinField : MonoBehaviour
{
	#pragma warning disable
	[SerializeField]
	private GameObject joinGO;
	
	[SerializeField]
	private GameObject waitJoinGO;
	#pragma warning restore

	private Action onJoinCallback;

	public Action OnJoinCallback
	{
		set { onJoinCallback = value; }
	}

	#pragma warning disable
	public void OnButtonJoinPressed()
	{
		if (onJoinCallback != null) onJoinCallback();
	}
	#pragma warning restore

	public void ShowInfo(MultiplayerMatchStateEnum state)
	{
		bool joinActive = true;
		// Only WAITING shows the waiting object; every other state shows the join object.
		if (state == MultiplayerMatchStateEnum.WAITING) joinActive = false;

		gameObject.SetActive(true);

		joinGO.SetActive(joinActive);
		waitJoinGO.SetActive(!joinActive);
	}
}
