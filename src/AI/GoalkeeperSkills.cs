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
	}
}
