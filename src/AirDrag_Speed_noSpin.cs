/*
 * Maps a speed to a drag coefficient for a ball without spin, using a fixed curve built once in
 * the static constructor; GetAirDragCd only samples that curve.
 */
using UnityEngine;

/**
 * Medidas obtenidas de teoría nada mas
 */
public class AirDrag_Speed_NoSpin
{
	private static AnimationCurve Cd_Speed_noSpin;
	
	static AirDrag_Speed_NoSpin()
	{
		Cd_Speed_noSpin = new AnimationCurve();
		
		// Keys are speed to coefficient; the value drops sharply from 0.43 at 11.5 to 0.27 at
		// 12.5, then stays between 0.14 and 0.19.
		Cd_Speed_noSpin.AddKey(7.2f, 0.45f);
		Cd_Speed_noSpin.AddKey(8.2f, 0.46f);
		Cd_Speed_noSpin.AddKey(9.2f, 0.46f);
		Cd_Speed_noSpin.AddKey(10.2f, 0.46f);
		Cd_Speed_noSpin.AddKey(11.5f, 0.43f);
		Cd_Speed_noSpin.AddKey(12.5f, 0.27f);
		Cd_Speed_noSpin.AddKey(13.5f, 0.24f);
		Cd_Speed_noSpin.AddKey(14f, 0.22f);
		Cd_Speed_noSpin.AddKey(14.9f, 0.18f);
		Cd_Speed_noSpin.AddKey(16f, 0.16f);
		Cd_Speed_noSpin.AddKey(17.8f, 0.14f);
		Cd_Speed_noSpin.AddKey(19f, 0.15f);
		Cd_Speed_noSpin.AddKey(21f, 0.14f);
		Cd_Speed_noSpin.AddKey(22f, 0.14f);
		Cd_Speed_noSpin.AddKey(23f, 0.15f);
		Cd_Speed_noSpin.AddKey(25f, 0.15f);
		Cd_Speed_noSpin.AddKey(26f, 0.16f);
		Cd_Speed_noSpin.AddKey(27f, 0.17f);
		Cd_Speed_noSpin.AddKey(29f, 0.19f);
		Cd_Speed_noSpin.AddKey(40f, 0.19f);		
	}
	
	public static float GetAirDragCd(float speed)
	{
		return Cd_Speed_noSpin.Evaluate(speed);
	}	
}
