/*
 * Two static checks against a list of valid behaviour ids; each returns true whatever arguments it
 * receives.
 */
using System.Collections.Generic;

public static class BehaviourCheck
{
	public static bool FactoryCheck<T>(ObjectFactory<int, T> factory, List<int> validBehaviours)
	{
		return true;
	}

	public static bool IsBehaviourValid(int behaviourId, List<int> validBehaviours)
	{
		return true;
	}
}
