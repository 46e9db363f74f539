/*
 * Runs a one-shot timer in Update. WaitStart sets the limit and callback and enables the
 * component. Update adds frame time until the limit is reached, then stops and calls the callback.
 * WaitRestart resets the count with a new limit but keeps the earlier callback, so WaitStart must
 * come first. Pause and resume only toggle enabled, which keeps the count.
 */
using System;
using UnityEngine;

public class ActionTimeout : MonoBehaviour
{
	private float 		timeoutCounter;
	private float 		timeoutAmount = System.Single.PositiveInfinity;
	
	// retrive the current timeout
	public float CurrentTimeout
	{
		get{return this.timeoutAmount;}
	}
	
	private Action 		callback;
	private bool isPaused;
	
	private void Awake()
	{
		this.enabled = false;
	}
	
	public void WaitStart(float time, Action callback)
	{
		this.timeoutCounter = 0.0f;		
		this.timeoutAmount = time;
		this.callback = callback;
		this.isPaused = false;
		this.enabled = true;
	}
	
	public void WaitRestart(float time)
	{
		this.timeoutCounter = 0.0f;		
		this.timeoutAmount = time;
		this.isPaused = false;
		this.enabled = true;
	}
	
	public void WaitStop()
	{
		if(this.enabled)
		{
			this.timeoutCounter = 0.0f;
			this.enabled = false;
			this.isPaused = false;
		}
	}
	
	public void WaitResume()
	{
		if(this.isPaused)
		{
			this.isPaused = false;
			this.enabled = true;
		}
	}
	
	public void WaitPause()
	{
		this.isPaused = true;
		this.enabled = false;
	}
	
	private void Update()
	{	
		this.timeoutCounter += Time.deltaTime;
		if(this.timeoutCounter >= this.timeoutAmount)
		{
			// Stopped before the callback, so the callback can start a new wait.
			this.WaitStop();
			this.callback();
		}
	}
}
