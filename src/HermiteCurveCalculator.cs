/*
 * Evaluates a cubic Hermite spline at one parameter t on every segment of a polyline, using the
 * given end tangents and averaged interior tangents.
 */
using UnityEngine;
using System.Collections.Generic;

public static class HermiteCurveCalculator
{
	public static Vector3[] HermiteInterpolation (float t, Vector3[] points, Vector3 tangetStart, Vector3 tangetEnd)
	{
		//creating the tangets array
		Vector3[] tangets = new Vector3[points.Length];
		tangets [0] = tangetStart;
		
		for (int i = 1; i < points.Length - 1; i++) {
			// Half the sum of both neighbour differences equals (p[i+1]-p[i-1])/2.
			tangets [i] = (0.5f) * ((points [i] - points [i - 1]) + (points [i + 1] - points [i]));
		}
		
		tangets [points.Length - 1] = tangetEnd;
		
		List<Vector3> hermitePoints = new List<Vector3> ();
		for (int i = 0; i < points.Length - 1; i++) {
			// Returns points.Length-1 positions, one per consecutive pair, all at the same t; a
			// single point yields an empty array.
			hermitePoints.Add (Hermite (t, points [i], points [i + 1], tangets [i], tangets [i + 1]));			
		}
		return hermitePoints.ToArray ();

	}
	
	/**
	 * Calcolo il punto interpolato tra startpoint e endpoint, specificando il valore t 0 <= t <= 1
	 * 
	 * 
	 * */
	static Vector3 Hermite (float t, Vector3 startPoint, Vector3 endPoint, Vector3 tangetStart, Vector3 tangetEnd)
	{
		float ht1 = h00 (t);
		float ht2 = h10 (t);
		float ht3 = h01 (t);
		float ht4 = h11 (t);
		
		// At t=0 this gives startPoint and at t=1 endPoint; at t=0.5 the four weights are 0.5,
		// 0.125, 0.5 and -0.125.
		return ht1 * startPoint + ht2 * tangetStart + ht3 * endPoint + ht4 * tangetEnd;
	}
	
	
	static float h00 (float t)
	{	
		return 2 * Mathf.Pow (t, 3) - 3 * Mathf.Pow (t, 2) + 1;
	}

	static float h10 (float t)
	{
		return Mathf.Pow (t, 3) - 2 * Mathf.Pow (t, 2) + t;	
	}

	static float h01 (float t)
	{	
		return -2 * Mathf.Pow (t, 3) + 3 * Mathf.Pow (t, 2);	
	}	
	
	static float h11 (float t)
	{
		return Mathf.Pow (t, 3) - Mathf.Pow (t, 2);
	}
}
