namespace AnimationOrTween
{
	/// <summary>
	/// Possible actions for the IfDisabled property.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing if the tweener is disabled.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Enable the tweener if the tweener is disabled prior to triggering it.
		/// </summary>
		
		EnableThenPlay = 1,
	}
}
