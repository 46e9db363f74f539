namespace AnimationOrTween 
{
	/// <summary>
	/// Which way the animation will play next time you send it a message.
	/// </summary>
	////////////////////////////////////////////////////////////////////////////////

	public enum Direction
	{
		/// <summary>
		/// Play the animation backwards.
		/// </summary>

		Reverse = -1,

		/// <summary>
		/// Toggle the direction.
		/// </summary>

		Toggle = 0,

		/// <summary>
		/// Play the animation forward.
		/// </summary>

		Forward = 1,
	}
}
