namespace AnimationOrTween 
{
	/// <summary>
	/// Possible actions for 'disableWhenFinished' property.
	/// </summary>
	////////////////////////////////////////////////////////////////////////////////

	public enum DisableCondition
	{
		/// <summary>
		/// Disable if the animation has finished playing in reverse.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Don't disable the target game object.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable if the animation has finished playing in the forward direction.
		/// </summary>

		DisableAfterForward = 1,
	}
}
