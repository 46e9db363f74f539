/// <summary>
/// Per-player hooks for play chance, inactivity tracking and phase reset.
/// </summary>
public interface ISoccerPlayerBehaviour
{
	float GetPlayChance(bool once, int phaseId);
	void IncrementInactivity(float inactivity, float matchTime);
	void ResetPlayedPhases();
}
