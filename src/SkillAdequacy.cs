/// <summary>
/// Skill fit levels numbered 1 to 3, from Adequate down.
/// </summary>
public enum SkillAdequacy
{
	Adequate = 1,
	NotQuiteAdequate,
	Inadequate
}
