/*
 * Static map from an integer id to an EffectParam factory, filled by the parameter types' static
 * constructors. Adding an id already present, or looking up an unknown one, throws.
 */
using System;
using System.Collections.Generic;

namespace GraphicsEffects
{
	public static class EffectParamRegister
	{
		static EffectParamRegister()
		{
			register = new Dictionary<int, Func<EffectParam>>();
		}
		static private Dictionary<int, Func<EffectParam>> register;
		public static void AddEntry(int iID, Func<EffectParam> create)
		{
			register.Add(iID, create);
		}
		public static Func<EffectParam> GetDelegate(int iID)
		{
			return register[iID];
		}
	}
}
