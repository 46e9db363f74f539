/*
 * Drives one Timeline from Unity's update loop and the replay UI. FixedUpdate advances or scrubs
 * the current time and hands it to the Timeline, while the button callbacks switch the play status
 * for both this handler and every track. Recording begins with StartRecording, and stopped
 * playback only reaches the tracks after StartReading sets the Timeline's initReader.
 */
using System;
using UnityEngine;

public class TimelineHandler : MonoBehaviour
{
	// Inspector			
	public GameObject menuReplay;
	public UILabel showTimeLabel;
	public UITexture recordingTexture ;
	public UISlider slider ;
	
	public Action playFinishedCallback;
	
	public event System.Action OnAutoStop;
	
	private UILabel velocityLabel;
	public UILabel replayLabel;
	// Members	
	private Timeline timeline;
	
	private PlayType playType;
	private bool sliderPressed;
		
	private float currentTime;
	private float maxTime;		
	private float velocity = 1f;
		
	void Awake () {
		timeline = new Timeline();		
		timeline.OnAutoStop += OnAutoStopTimelines;
	}
	
	void OnDestroy(){
		timeline.OnAutoStop -= OnAutoStopTimelines;		
		timeline = null;
	}
	
	void OnAutoStopTimelines(){
		RaiseOnAutoStop();
	}
	
	public Timeline Timeline{
		get{
			return timeline;
		}
	}
	
	void Update () {						
		timeline.Update();					
	}
	
	void FixedUpdate(){               
		UpdateTimeline (); 
	}
		
	void LateUpdate (){
		timeline.LateUpdate();
	}
	
	public void Clean(){	
		timeline.Clean();		
		currentTime = maxTime = 0f;
	}
	
	private void UpdateTimeline(){
		// While stopped, a held slider scrubs: slider 0.4 with maxTime 10 sets time 4. Otherwise
		// the slider follows the time.
		if ( playType == PlayType.Stopped ){
			if(sliderPressed ) {
				currentTime = slider.value * maxTime;
			}
		}
		else{
			if ( maxTime > 0f ){
				slider.value = currentTime / maxTime;				
			}
		}
		
		// SetTime may clamp currentTime and switch playType to Stopped through the refs, so the
		// switch below uses the corrected status.
		timeline.SetTime(ref playType, ref currentTime, ref maxTime);
		
		switch ( playType ){
		case PlayType.Backward:
			currentTime -= Time.fixedDeltaTime * velocity;
			break;
		case PlayType.Stopped:				
			break;
		case PlayType.Forward:
			currentTime += Time.fixedDeltaTime * velocity;
			break;
		case PlayType.Recording:
			// Recording always advances at real time, while playback is scaled by velocity, for
			// example 2 × 0.02 = 0.04 per step.
			currentTime += Time.fixedDeltaTime;
			break;
		case PlayType.Paused:				
			break;			
		}				
	}
	
	private void UpdateStatus ( PlayType type ){
		// Status changes are ignored until something has been recorded. maxTime is still 0 after
		// the first recording step, so stopping at once leaves the status unchanged.
		if(maxTime>0)
		{
			playType = type ;
			timeline.UpdateStatus ( type ) ;
		}
	}
	
	// Callbacks	
	public void StartRecording(){
		slider.value = 0f;
		playType = PlayType.Recording ;
		
		// Tracks append to whatever they already hold, and currentTime is not reset here.
		timeline.InitRecorder();
		timeline.UpdateStatus ( PlayType.Recording ) ;				
		recordingTexture.gameObject.SetActive (true) ;	
	}
	
	public void PauseRecording(){
		playType = PlayType.Paused ;
		timeline.UpdateStatus ( PlayType.Paused ) ;
	}
	
	public void ResumeRecording(){
		playType = PlayType.Recording ;
		timeline.UpdateStatus ( PlayType.Recording ) ;
	}
	
	public void StopRecording(){		
		recordingTexture.gameObject.SetActive (false) ;
		UpdateStatus( PlayType.Stopped ) ;
	}
	
	public void StartReading(){
		timeline.InitPlayer();
		// initReader lets Timeline.SetTime run while stopped, so the slider can scrub before
		// playback starts.
		timeline.initReader = true;
	}
	
	public void ShowMenu(){
		menuReplay.SetActive(true);
	}
	
	public void ExitButton(){
		menuReplay.SetActive(false);
		replayLabel.gameObject.SetActive(false);
		if(playFinishedCallback!=null)
			playFinishedCallback();
	}
	
	public void BackButton()	{
		UpdateStatus( PlayType.Backward ) ;
	}
	
	public void PlayStopButton(){
		if ( this.playType == PlayType.Stopped ) {			
			ForwardButton();
		}else{
			UpdateStatus( PlayType.Stopped ) ;
		}
	}
	
	public void ForwardButton(){
		replayLabel.gameObject.SetActive(true);
		UpdateStatus( PlayType.Forward ) ;
	}
	
	public void PressSlider() {
		sliderPressed = true;		

		// Pressing the slider halts playback so scrubbing takes over; a recording is not
		// interrupted.
		if( playType != PlayType.Stopped && playType != PlayType.Recording ) {
			UpdateStatus( PlayType.Stopped );
		}
	}

	public void ReleaseSlider(){
		sliderPressed = false;		
	}
	
	public void ReplayMenuTouched(){}

	public void ModifyVelocity( GameObject sender )	{
		if( playType != PlayType.Recording )	{
			if( velocityLabel == null && sender != null ) {
				velocityLabel = sender.GetComponentInChildren<UILabel>();
			}

			// Cycles 0.5, 1, 2, 5 and back to 0.5 by comparing hundredths; any other speed, such
			// as 3 from SetPlaybackVelocity, matches no case and stays unchanged.
			switch(( int )( velocity * 100 )) {
			case  50:
				velocity = 1f;
				break;
			case 100:
				velocity = 2f;
				break;
			case 200:
				velocity = 5f;
				break;
			case 500:
				velocity = .5f;
				break;
			}

			if( velocityLabel != null ) {
				velocityLabel.text = ( velocity.ToString() + "X" );
			}
		}
	}

	public void SetPlaybackVelocity( float playbackVelocity ) {
		if( playType != PlayType.Recording ) {
			velocity = Mathf.Max( 0, playbackVelocity );
		}
	}

	public void SetCurrentTime( float time ) {
		if( playType != PlayType.Recording ) {
			currentTime = Mathf.Max( 0, time );
		}
	}
	
	private void RaiseOnAutoStop()
	{
		if( OnAutoStop != null )
		{
			OnAutoStop();
		}
	}
}
