using UnityEngine;

/**
 * Source: TFG Calibracion
 */
public class Magnus_SpinFactor
{
	/// <summary>
	/// highReynold is not used; the switch happens at lowReynold, reached at a speed of about
	/// 23.66.
	/// </summary>
	private const float lowReynold  = 3.64137E+5f;
	private const float highReynold = 4.55172E+5f;
	private const float ReynoldFactor = 15387.978f; //rho*d/mu
	
	private static AnimationCurve Cm_SpinFactor_lowReynold;
	private static AnimationCurve Cm_SpinFactor_highReynold;
	
	/// <summary>
	/// Lift coefficient tables by spin factor, one for each side of the Reynolds switch.
	/// </summary>
	static Magnus_SpinFactor(){
		Cm_SpinFactor_lowReynold = new AnimationCurve();
		Cm_SpinFactor_highReynold = new AnimationCurve();
		
		// This replaces the curve created two lines above; the earlier instance is discarded.
		Cm_SpinFactor_lowReynold = new AnimationCurve();

		Cm_SpinFactor_lowReynold.AddKey(0.05f, 0.15f);
		Cm_SpinFactor_lowReynold.AddKey(0.10f, 0.26f);
		// The low table dips at 0.20 between higher values at 0.10 and 0.25, so the lift curve
		// here does not rise steadily.
		Cm_SpinFactor_lowReynold.AddKey(0.20f, 0.20f);
		Cm_SpinFactor_lowReynold.AddKey(0.25f, 0.50f);
		Cm_SpinFactor_lowReynold.AddKey(0.33f, 0.60f);
		
		Cm_SpinFactor_highReynold = new AnimationCurve();

		Cm_SpinFactor_highReynold.AddKey(0.05f, 0.03f);
		Cm_SpinFactor_highReynold.AddKey(0.09f, 0.18f);
		Cm_SpinFactor_highReynold.AddKey(0.14f, 0.20f);
		Cm_SpinFactor_highReynold.AddKey(0.18f, 0.23f);
		Cm_SpinFactor_highReynold.AddKey(0.24f, 0.25f);
	}
	
	/// <summary>
	/// Same switch as the drag lookup: speed above about 23.66 selects the high table. Example:
	/// spin factor 0.14 at a speed of 30 gives 0.20.
	/// </summary>
	public static float GetMagnusCm(float spinFactor, float speed){
		//--As a general rule, you can assume that the drag coefficient does not change between Re = 2 and Re = 2*105. In this range, usually fluids have large viscosity and are less dense. 
		//--Something in between occurs between Re = 2*105 and 5*105. In this area, the drag coefficient begins to decrease with power -0.1 Re, to reach its minimum for Re = 5*105, 
		//-- in which Cd is the drag coefficient, Re is the Reynolds number. 
		//--For higher values of Re, there is a predictable increase in CD but as the flow in the boundary layer drops to subsonic.
		float Reynold = ReynoldFactor * speed;
		
		if(Reynold > lowReynold)
		{
			return Cm_SpinFactor_highReynold.Evaluate(spinFactor);
		}
		else
		{
			return Cm_SpinFactor_lowReynold.Evaluate(spinFactor);
		}
	}
}
