/*
 * Base for one recorded track. The PlayType setter chooses which action FixedUpdate runs after it
 * passes on the time, so subclasses only override the protected hooks.
 */
using System;

public class IReplayable
{
	protected PlayType playType;
	
	public PlayType PlayType
	{
		
		// Backward, Stopped and Forward all read, Recording records, and Paused runs the empty
		// Pause. Until a status is set, updateBehaviour is null and FixedUpdate only stores the
		// time.
		set {
			this.playType = value;						
			switch ( playType ){
			case PlayType.Backward:
				updateBehaviour = Read;					
				break;
			case PlayType.Stopped:
				updateBehaviour = Read;					
				break;
			case PlayType.Forward:
				updateBehaviour = Read;					
				break;
			case PlayType.Recording:
				updateBehaviour = Record; 					
				break;
			case PlayType.Paused:
				updateBehaviour = Pause; 					
				break;
			}			
		} 
		
	}	
	
	protected Action updateBehaviour;

	public IReplayable()
	{
	}	
	
	~IReplayable()
	{
	}
	
	public void InitReader()
	{	
		InitReader_Internal();
	}
	
	public void ResetReader()
	{
		ResetReader_Internal();										
	}
		
	public void FixedUpdate( float currentTime )
	{					
		// The time hook runs first so that Read_Internal or Record_Internal sees this step's time.
		FixedUpdate_Internal( currentTime );
		
		if( updateBehaviour != null )
		{
			updateBehaviour();
		}
	}

	public virtual void Update()
	{
	}

	public virtual void LateUpdate()
	{		
	}
	
	public void Read()						
	{
		Read_Internal();
	}

	public void Record()
	{
		Record_Internal();
	}

	public void Pause()						
	{
    }			
	
	protected virtual void InitReader_Internal()			
	{
	}
	
	protected virtual void ResetReader_Internal()			
	{
	}
	
	protected virtual void FixedUpdate_Internal( float currentTime )	
	{
	}
	
	protected virtual void Read_Internal ()				
	{
	}
	
	protected virtual void Record_Internal (){				
	}
    
}
