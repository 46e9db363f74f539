/*
 * Static map from an integer id to a factory returning a new Effect, filled by each effect type's
 * static constructor. A repeated id in AddEntry, or an unknown one in GetDelegate, throws.
 */
using System;
using System.Collections.Generic;

namespace GraphicsEffects
{
	public static class EffectsRegister
	{
		static EffectsRegister()
		{
			register = new Dictionary<int, Func<Effect>>();
		}
		static private Dictionary<int, Func<Effect>> register;
		public static void AddEntry(int iID, Func<Effect> create)
		{
			register.Add(iID, create);
		}
		public static Func<Effect> GetDelegate(int iID)
		{
			return register[iID];
		}
	}
}
