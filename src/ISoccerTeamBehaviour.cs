/// <summary>
/// Team hook that restores team skills; one void method with no arguments.
/// </summary>
public interface ISoccerTeamBehaviour
{
	void RestoreTeamSkills();
}
