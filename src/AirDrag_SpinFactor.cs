using UnityEngine;

/**
 * Source: TFG Calibracion
 */
public class AirDrag_SpinFactor
{
	/// <summary>
	/// highReynold is defined but never used; only lowReynold picks the table.
	/// </summary>
	private const float lowReynold  = 3.64137E+5f;
	private const float highReynold = 4.55172E+5f;
	/// <summary>
	/// Reynolds number = ReynoldFactor * speed, so 15387.978 * 23.66 is about 364137, the switch
	/// point.
	/// </summary>
	private const float ReynoldFactor = 15387.978f; // rho*d/mu
	
	private static AnimationCurve Cd_SpinFactor_lowReynold;
	private static AnimationCurve Cd_SpinFactor_highReynold;

	static AirDrag_SpinFactor()
	{
		Cd_SpinFactor_lowReynold = new AnimationCurve();

		Cd_SpinFactor_lowReynold.AddKey(0.05f, 0.18f);
		Cd_SpinFactor_lowReynold.AddKey(0.10f, 0.20f);
		Cd_SpinFactor_lowReynold.AddKey(0.15f, 0.23f);
		Cd_SpinFactor_lowReynold.AddKey(0.20f, 0.25f);
		Cd_SpinFactor_lowReynold.AddKey(0.25f, 0.28f);
		Cd_SpinFactor_lowReynold.AddKey(0.33f, 0.30f);		
		
		Cd_SpinFactor_highReynold = new AnimationCurve();
		
		Cd_SpinFactor_highReynold.AddKey(0.05f, 0.18f);
		Cd_SpinFactor_highReynold.AddKey(0.10f, 0.19f);
		Cd_SpinFactor_highReynold.AddKey(0.15f, 0.20f);
		Cd_SpinFactor_highReynold.AddKey(0.18f, 0.24f);
		Cd_SpinFactor_highReynold.AddKey(0.23f, 0.25f);		
	}
	
	/// <summary>
	/// Speeds above about 23.66 use the high-Reynolds table, and at or below it the low one. Spin
	/// factors outside the keys hold the end values: 0.05 to 0.33 for low, 0.05 to 0.23 for high.
	/// </summary>
	public static float GetAirDragCd(float spinFactor, float speed)
	{
		//--As a general rule, you can assume that the drag coefficient does not change between Re = 2 and Re = 2*105. In this range, usually fluids have large viscosity and are less dense. 
		//--Something in between occurs between Re = 2*105 and 5*105. In this area, the drag coefficient begins to decrease with power -0.1 Re, to reach its minimum for Re = 5*105, 
		//-- in which Cd is the drag coefficient, Re is the Reynolds number. 
		//--For higher values of Re, there is a predictable increase in CD but as the flow in the boundary layer drops to subsonic.
		float Reynold = ReynoldFactor * speed;
		
		if(Reynold > lowReynold)
		{
			return Cd_SpinFactor_highReynold.Evaluate(spinFactor);
		}
		else	
		{
			return Cd_SpinFactor_lowReynold.Evaluate(spinFactor);
		}
	}
}
