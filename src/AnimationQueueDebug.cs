/*
 * Test harness that queues each clip in the array once, builds the path on the first frame, then
 * drives the AnimationQueue timeline each frame from playback or an on-screen slider.
 */
using UnityEngine;

public class AnimationQueueDebug : MonoBehaviour {
	private AnimationQueue animationQueue;
	private bool playback;
	private float timeline;
	private float smoothTimeline;
	public AnimationClip[] queue;
	private bool setup;
	// Use this for initialization
	void Start () {
		animationQueue=(AnimationQueue)gameObject.GetComponent("AnimationQueue");
	}
	
	void OnGUI(){
		if(GUI.Button(new Rect(10,40,100,50), "Play/Pause"))
		{
			playback=!playback;
		}
		smoothTimeline=GUI.HorizontalSlider(new Rect(25,25,500,30),smoothTimeline,0,animationQueue.GetPathTime());
	}
	
	// Update is called once per frame
	void Update () {
	  	if (!setup)
  		{
			for (int i=0;i<queue.Length;i++)
			{
				animationQueue.Add(queue[i].name);
			}
			animationQueue.GenerateQueuePath();
			setup=true;
		}
		
		if (playback)
		{
			timeline+=Time.deltaTime;
			if (timeline>animationQueue.GetPathTime())
				timeline-=animationQueue.GetPathTime();
			
			smoothTimeline=timeline;
		}
		else
		{
			// While paused, the timeline closes 10% of the gap to the slider each frame: going
			// from 0 toward 2 it reads 0.2, then 0.38.
			timeline+=(smoothTimeline-timeline)*0.1f;
		}
		
		animationQueue.SetTimeline(timeline);
	}
}
