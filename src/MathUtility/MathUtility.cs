/*
 * Numeric helpers: range remapping, per-axis pass-through and Kalman smoothing classes for floats
 * and Vector3, plus rounding and integer-splitting utilities. Each vector class holds one scalar
 * instance per axis and combines their results, so every axis keeps its own state.
 */
using UnityEngine;
using System;

namespace MathUtility
{
	public static class Range
	{
		// map the in range actual value in another range
		public static float Map (ref float iValue, ref Pair<float, float> iSourceRange, ref Pair<float, float> iToRange)
		{
			// Linear remap: 5 from (0,10) to (100,200) gives 0.5*100+100=150; equal source ends
			// divide by zero.
			return (iValue - iSourceRange.first) / (iSourceRange.second - iSourceRange.first) * (iToRange.second - iToRange.first) + iToRange.first;
		}
	}


	public class LerpDisplaceBased
	{
		float maxValue = 2f;
		float displace = 1f;
		
		public LerpDisplaceBased (float iMaxValue)
		{
			maxValue = iMaxValue;
		}
		
		public float MaxValue {
			set {
				maxValue = value;
			}
		}
		
		public float LerpValue (float iCurr, float iTarg)
		{
			displace = Mathf.Abs (iTarg - iCurr);
			displace = Mathf.Clamp (displace, 0f, maxValue);
		
		// The result is always iTarg; only displace records the clamped distance.
		return iTarg;		
		}
	}


	public class LerpDisplaceBasedVector 
	{
		LerpDisplaceBased x;
		LerpDisplaceBased y;
		LerpDisplaceBased z;
		
		public LerpDisplaceBasedVector (Vector3 iMaxValue)
		{
			x = new LerpDisplaceBased(iMaxValue.x);
			y = new LerpDisplaceBased(iMaxValue.y);
			z = new LerpDisplaceBased(iMaxValue.z);
		}
		
		public Vector3 MaxValue {
			set {
				x.MaxValue = value.x;
				y.MaxValue = value.y;
				z.MaxValue = value.z;
			}
		}
		
		public Vector3 GetFilteredValue (Vector3 iCurr, Vector3 iTarg)
		{
			
			return Vector3.right * x.LerpValue (iCurr.x, iTarg.x) + 
				Vector3.up * y.LerpValue (iCurr.y, iTarg.y) + 
					Vector3.forward * z.LerpValue (iCurr.z, iTarg.z);
		}
	}




	// simple kalman filter
	public class SimpleKalmanFilter
	{
		float xkc;
		// temp value for calculatio x at point k
		float xk;
		// value for x at point k
		float zk;
		// value measured by sensor
		float r;
		// environment measure noise
		float pkm = 1;
		// temporal value P at point k-1
		float pk = 1;
		// temporal value for P at point k
		
		public SimpleKalmanFilter (float iEnvNoise)
		{
			r = iEnvNoise;
		}
		
		public float Noise {
			set {
				r = value;
			}
		}
		
		public float GetFilteredValue (float iValue)
		{
			zk = iValue;
			UpdateTime ();
			MeasurementUpdate ();
			
			return xk;
		}
		
		void UpdateTime ()
		{
			// Copies the previous estimate and variance before MeasurementUpdate reads them.
			xkc = xk;
			pkm = pk;
		}
		
		void MeasurementUpdate ()
		{
			// With no process noise, pk only shrinks, so the gain falls: with r=1, kk is 0.5 and
			// then 1/3, and the first output is z/2 because xk starts at 0.
			float kk = pkm / (pkm + r);
			xk = xkc + kk * (zk - xkc);
			pk = (1 - kk) * pkm;
		}
		
	}


	public class SimpleKalmanFilterForVector
	{
		SimpleKalmanFilter x;	
		SimpleKalmanFilter y;
		SimpleKalmanFilter z;
		
		public SimpleKalmanFilterForVector (Vector3 iNoise)
		{
			x = new SimpleKalmanFilter (iNoise.x);
			y = new SimpleKalmanFilter (iNoise.y);
			z = new SimpleKalmanFilter (iNoise.z);
		}
		
		public Vector3 Noise {
			set {
				x.Noise = value.x;
				y.Noise = value.y;
				z.Noise = value.z;
			}
		}
		
		public Vector3 GetFilteredValue (Vector3 iValue)
		{
			return Vector3.right * x.GetFilteredValue (iValue.x) +
				Vector3.up * y.GetFilteredValue (iValue.y) +
					Vector3.forward * z.GetFilteredValue (iValue.z);
		}
		
		public Vector3 GetFilteredValue (Vector3 iCurr, Vector3 iTarget)
		{
			// Runs all three filters, so the x and z state still advances, but only the smoothed y
			// is kept.
			Vector3 target = GetFilteredValue (iTarget);
			
			//clamping questi valori, cio qui non devono arrivare ma arrivano solo nell'update!
			target.x = iTarget.x;
			target.z = iTarget.z;
			return target;
		}
	}

	public static class MathUtility
	{
		public static float RoundTo (float iNum, int digits)
		{
			// Math.Round on a double rounds midpoints to even by default.
			return (float)Math.Round ((double)iNum, digits);
		}

		public static float DecimalPart (float iNum)
		{
			// Yields the fractional part with the sign of iNum: 3.47 gives 34.7%10=4.7, then 0.47.
			return ((iNum * 10) % 10) / 10;
		}

		public static int[] EvenlyDistributeNumber (int number, int size)
		{
			int[] res = new int[size];
			int baseInt = number / size;
			for (int i = 0; i < size; i++) {
				res [i] = baseInt;
			}

			int mod = number - baseInt * size;
			// Spreads the remainder over the first slots: 10 into 3 gives base 3 and mod 1, so
			// [4,3,3]; size 0 throws on the division.
			for (int i = 0; i < mod; i++) {
				res [i]++;
			}
			return res;
		}

	}
}
