/*
 * Base for timed UI animations, with empty overridable start and stop hooks.
 */
using UnityEngine;

namespace UIAnimations{
	public abstract class UITimedAnimationInterface : MonoBehaviour 
	{
		public virtual void StartAnimations(){}
		public virtual void StopAnimations(){}
	}
}
