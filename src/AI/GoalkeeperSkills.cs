namespace AI
{
	/// <summary>
	/// Skill levels of a computer keeper; the team's overall skill (0..1) sets how strong it is.
	/// </summary>
	public class GoalkeeperSkills
	{
		private float teamInfluence = 0.5f;

		public float TeamInfluence
		{
			get{ return teamInfluence; }
		}

		public void SetTeamInfluence(float overall)
		{
			teamInfluence = UnityEngine.Mathf.Clamp01(overall);
		}

		/// <summary>
		/// How far off its repel point a keeper may reach the ball, as a share of that point's
		/// depth: 0 for the strongest team, 1 for the weakest.
		/// </summary>
		public float CatchPointDisplace
		{
			get{ return 1f - teamInfluence; }
		}
	}
}
