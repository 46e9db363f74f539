/*
 * Fans each replay call out to every registered IReplayable and owns the clamping of the shared
 * time. On each fixed step, SetTime corrects the caller's time and status by reference, then
 * passes the time to all tracks, which read or record according to their status.
 */
using UnityEngine;
using System.Collections.Generic;

public class Timeline
{		
	public event System.Action OnAutoStop;
	
	private List<IReplayable> timelines;

	public bool initReader;
	
	public Timeline()
	{
		timelines = new List<IReplayable>();
	}
	
	~Timeline()
	{
		FlushTimelines();
		timelines.Clear();
		timelines = null;
	}

	public void InitRecorder()
	{
		initReader = false;
	}

	public void InitPlayer()
	{
		for( int i = 0; i < timelines.Count; i++ )
		{
			timelines[i].InitReader();
		}
	}
		
	public void Clean()
	{
		for( int i = 0; i < timelines.Count; i++ )
		{
			timelines[i].ResetReader();
		}
		
		FlushTimelines();
	}
	
	private void FlushTimelines()
	{
		for( int i = 0; i < timelines.Count; i++ )
		{
			timelines[i] = null;
		}
		
		timelines.Clear();
	}
	
	public void Add( IReplayable timeline ){
		timelines.Add( timeline ) ;
	}

	public void Remove( IReplayable timeline ){
		timelines.Remove( timeline ) ;
	}
	
	public void SetTime ( ref PlayType type, ref float currentTime, ref float maxTime ) {										
		// Skips the step while paused, and while stopped until TimelineHandler.StartReading sets
		// initReader; InitRecorder clears it again.
		if ( type == PlayType.Paused || (type==PlayType.Stopped && !initReader) ){
			return ;
		}
		
		float currentTime1D = currentTime ;
		
		if ( currentTime1D < 0f ) { 					
			currentTime = 0f;						
			type = PlayType.Stopped;
			
			UpdateStatus( type ) ;				
		}else if ( type != PlayType.Recording && currentTime1D > maxTime ) {
			
			// Playing past the end stops at maxTime and raises OnAutoStop. For example, maxTime 10
			// and time 10.02 in Forward become 10 and Stopped, and the tracks then read the last
			// frame.
			currentTime = maxTime ;					
			type = PlayType.Stopped;

			UpdateStatus( type ) ;

			if( OnAutoStop != null ) {
				OnAutoStop();
			}
		} else {
			currentTime = currentTime1D;
			
			if( type == PlayType.Recording ) {
				// While recording, the recorded length grows with the time.
				maxTime = currentTime;
			}
		}
		
		FixedUpdateTime ( currentTime ) ;										
	}	
	
	public void UpdateStatus( PlayType type ){
		for ( int i = 0 ; i < timelines.Count ; i++ ){						
			timelines[i].PlayType = type ;						
		}
	}
	
	private void FixedUpdateTime ( float currentTime ) {			
		for ( int i = 0 ; i < timelines.Count ; i++ ){							
			timelines[i].FixedUpdate ( currentTime ) ;									 			
		}					
	}

	public void Update(){				
		for ( int i = 0 ; i < timelines.Count ; i++ ){					
			timelines[i].Update () ;					
		}
	}

	public void LateUpdate(){
		for ( int i = 0 ; i < timelines.Count ; i++ ){			
			timelines[i].LateUpdate () ;
		}
	}
	
}
