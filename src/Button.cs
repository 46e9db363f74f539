/*
 * Raises ButtonPressEvent to any subscribers whenever OnStopButtonPressed is called; requires a
 * BoxCollider.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Button : MonoBehaviour
{
	public event System.Action ButtonPressEvent;
	
	/// <summary>
	/// Calls events
	/// </summary>
	public void OnStopButtonPressed()
	{			
		if (ButtonPressEvent != null) ButtonPressEvent();		
	}
}
