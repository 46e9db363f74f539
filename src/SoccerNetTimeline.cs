/*
 * Records the three Vector4 values returned by SoccerNet.GetUniform on each recording step and,
 * when reading, sets back the triple stored for the current time.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoccerNetTimeline: IReplayable
{
	private SoccerNet target;
	private float currentTime;
	private float timeStep;
	/// <summary>
	/// The three lists are filled and cleared together, so one index always addresses one sample
	/// across them.
	/// </summary>
	private List<Vector4> netUniforms;
	private List<Vector4> waveUniforms;
	private List<Vector4> forceDirectionUniforms;

	public SoccerNetTimeline(SoccerNet iTarget)
	{
		target = iTarget;
		timeStep = Time.fixedDeltaTime;
		netUniforms = new List<Vector4>();
		waveUniforms = new List<Vector4>();
		forceDirectionUniforms = new List<Vector4>();
	}

	~SoccerNetTimeline()
	{
		target = null;
		netUniforms = null;
		waveUniforms = null;
		forceDirectionUniforms = null;
	}

	protected override void ResetReader_Internal (){				
		netUniforms.Clear() ;
		waveUniforms.Clear() ;			
		forceDirectionUniforms.Clear();	
	}
	
	protected override void Record_Internal(){				
		
		Vector4 netUniform;
		Vector4 waveUniform;
		Vector4 forceDirection;
		
		target.GetUniform( out netUniform, out waveUniform, out forceDirection );
		
		netUniforms.Add( netUniform ) ;
		waveUniforms.Add( waveUniform ) ;
		forceDirectionUniforms.Add ( forceDirection ) ;				
	}

	protected override void Read_Internal (){				
		// The index counts elapsed fixed steps, since timeStep is fixedDeltaTime read at
		// construction; times past the recording leave the net's last values in place.
		int currentIndex = (int) ( currentTime / timeStep ) ;			
		
		if( currentIndex < netUniforms.Count )
		{
			target.SetUniform( netUniforms [ currentIndex ], waveUniforms [ currentIndex ], forceDirectionUniforms [ currentIndex ] ) ;
		}
	}
	
	protected override void FixedUpdate_Internal ( float iCurrentTime ){									
		currentTime = iCurrentTime ;		
	}
}
