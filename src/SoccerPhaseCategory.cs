/// <summary>
/// Phase categories; Midfield through Penalty are 0 to 6, then the values jump to 10, 30 and 40.
/// </summary>
public enum SoccerPhaseCategory
{
	Midfield = 0,
	Attack,
	Defense,
	Corner,
	Contact,
	InAreaFoulConsequences,
	Penalty,
	Training = 10,
	Challenge = 30,
	LastChance = 40
}
