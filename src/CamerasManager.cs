/*
 * Unity component that owns a CameraBehaviorManager, loads its behaviors in Awake and, once
 * enabled, forwards fixed, frame and late updates to the active behavior; OnDestroy destroys all
 * behaviors.
 */
using UnityEngine;
using System.Collections.Generic;

using CameraBehavior;

public class CamerasManager : MonoBehaviour
{
	public CameraBehaviorManager behaviorManager = new CameraBehaviorManager ();
	
	private void Awake ()
	{
		// Stays disabled so the forwarders, which need a valid active behavior, run only after
		// something enables it.
		enabled = false;
		behaviorManager.Load ();
	}
	
	private void Start ()
	{
	}
	
	public string[] GetAllBehaviorsName()
	{
		List<string> l_AllNames = new List<string>();
		foreach(var key in behaviorManager.Keys)
		{
			l_AllNames.Add(behaviorManager[key].Name);
		}
		return l_AllNames.ToArray();
	}
	
	private void FixedUpdate ()
	{
		behaviorManager.FixedUpdateCameraBehavior();
	}
	
	private void Update ()
	{
		behaviorManager.UpdateCameraBehavior();
	}
	
	private void LateUpdate ()
	{
		behaviorManager.LateUpdateCameraBehavior();
	}
	
	private void OnDestroy ()
	{
		behaviorManager.Destroy();
	}
}
