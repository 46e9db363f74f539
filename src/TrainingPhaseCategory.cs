/// <summary>
/// Training phase categories; Common, valued zero, is the only member.
/// </summary>
public enum TrainingPhaseCategory
{
	Common = 0,
}
