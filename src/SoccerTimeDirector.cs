/// <summary>
/// Soccer time director.
/// </summary>
public class SoccerTimeDirector
{
	/// <summary>
	/// Pause threshold of the regular period, compared against match time while the status is
	/// regular_time.
	/// </summary>
	private float regularPauseTime;

	private float regularEndTime;

	private float overtimePauseTime;

	private float overtimeEndTime;

	/// <summary>
	/// Active thresholds for the current period; the constructor's Reset replaces these defaults
	/// with the regular values.
	/// </summary>
	private float pauseTime = 45.0f;

	private float endTime = 90.0f;

	public SoccerTimeDirector(float regularPauseTime, float regularEndTime, float overtimePauseTime, float overtimeEndTime)
	{
		this.regularPauseTime = regularPauseTime;
		this.regularEndTime = regularEndTime;
		this.overtimePauseTime = overtimePauseTime;
		this.overtimeEndTime = overtimeEndTime;
		this.Reset();
	}

	/// <summary>
	/// Computes the status for the next action from the current status and match time without
	/// changing matchData; the caller decides whether to store the result.
	/// </summary>
	public int GetNextMatchStatus(SimulatorMatchData matchData, bool overtime, bool penalties, int firstLegHomeTeamGoals, int firstLegAwayTeamGoals, int actionCount, int maxActionCount)
	{
		int currentMatchStatus = matchData.Status;
		int newMatchStatus = currentMatchStatus;
		// Thresholds are switched only for regular_time and extra_time, so pause, warm-up and
		// penalty statuses keep comparing against the thresholds of the last period played.
		this.SetTimeThresholds(currentMatchStatus);

		//The match is already over, so nothing will happen, all remains idle.
		if (currentMatchStatus == StaticConf.MatchStatus.final_time)
		{
			return currentMatchStatus;
		}

		// Transitions need MatchTime to equal a threshold exactly, so the time steps must land on
		// it; with steps of 1.0 and an end of 90, time reaches 90.0 exactly.
		if (matchData.MatchTime == this.endTime)
		{
			if (currentMatchStatus == StaticConf.MatchStatus.regular_time)
			{
				// After regular time, extra time is preferred when enabled and needed; otherwise
				// penalties go through warm_up_extended_extra_time, or the match ends.
				if (overtime && MatchSimulator.SimulatorTools.ExtraTimeNeeded(firstLegHomeTeamGoals, firstLegAwayTeamGoals, matchData))
				{
					newMatchStatus = StaticConf.MatchStatus.warm_up_regular_extra_time;
				}
				else if (penalties && MatchSimulator.SimulatorTools.ExtraTimeNeeded(firstLegHomeTeamGoals, firstLegAwayTeamGoals, matchData))
				{
					newMatchStatus = StaticConf.MatchStatus.warm_up_extended_extra_time;
				}
				else
				{
					newMatchStatus = StaticConf.MatchStatus.final_time;
				}
			}
			else if (currentMatchStatus == StaticConf.MatchStatus.extra_time)
			{
				// When extra time ends, penalties follow only if they are enabled and the result
				// still needs a decision.
				newMatchStatus = penalties && MatchSimulator.SimulatorTools.ExtraTimeNeeded(firstLegHomeTeamGoals, firstLegAwayTeamGoals, matchData) ? StaticConf.MatchStatus.warm_up_extended_extra_time : StaticConf.MatchStatus.final_time;
			}
			else if (currentMatchStatus == StaticConf.MatchStatus.warm_up_regular_extra_time)
			{
				newMatchStatus = StaticConf.MatchStatus.extra_time;
			}
			else if (currentMatchStatus == StaticConf.MatchStatus.warm_up_extended_extra_time)
			{
				// Warm-up statuses move on only while MatchTime still equals the end threshold
				// they were reached at.
				newMatchStatus = StaticConf.MatchStatus.penalties;
			}
			else if (currentMatchStatus == StaticConf.MatchStatus.penalties && MatchSimulator.SimulatorTools.FinalPenaltiesFinished(matchData))
			{
				newMatchStatus = StaticConf.MatchStatus.final_time;
			}
		}
		// This check runs after the end check, so when both thresholds are equal, the pause result
		// overwrites the end result.
		if (matchData.MatchTime == this.pauseTime)
		{
			if (currentMatchStatus == StaticConf.MatchStatus.regular_time)
			{
				// Example: regular_time at MatchTime 45 with a regular pause of 45 gives
				// regular_pause; the next call, still at 45, returns regular_time.
				newMatchStatus = StaticConf.MatchStatus.regular_pause;
			}
			else if (currentMatchStatus == StaticConf.MatchStatus.extra_time)
			{
				newMatchStatus = StaticConf.MatchStatus.extended_pause;
			}
			else if (currentMatchStatus == StaticConf.MatchStatus.regular_pause)
			{
				newMatchStatus = StaticConf.MatchStatus.regular_time;
			}
			else if (currentMatchStatus == StaticConf.MatchStatus.extended_pause)
			{
				newMatchStatus = StaticConf.MatchStatus.extra_time;
			}
		}
		// A positive action cap ends the match once reached, overriding every time-based result; a
		// cap of 0 or less disables it.
		if ((maxActionCount > 0) && (actionCount >= maxActionCount))
		{
			newMatchStatus = StaticConf.MatchStatus.final_time;
		}
		return newMatchStatus;
	}


	private void SetTimeThresholds(int currentStatus)
	{
		if (currentStatus == StaticConf.MatchStatus.regular_time)
		{
			this.pauseTime = this.regularPauseTime;
			this.endTime = this.regularEndTime;
		}
		else if (currentStatus == StaticConf.MatchStatus.extra_time)
		{
			this.pauseTime = this.overtimePauseTime;
			this.endTime = this.overtimeEndTime;
		}
	}

	/// <summary>
	/// Returns true if the matchStatus is a playable match status.
	/// </summary>
	/// <returns><c>true</c>, if playable was ised, <c>false</c> otherwise.</returns>
	/// <param name="matchStatus">Match status.</param>
	public bool IsMatchStatusPlayable(int matchStatus)
	{
		// Only these five statuses stop play; every other status, such as regular_time, extra_time
		// or penalties, lets an action be generated.
		switch (matchStatus)
		{
			case StaticConf.MatchStatus.regular_pause:
			case StaticConf.MatchStatus.extended_pause:
			case StaticConf.MatchStatus.warm_up_regular_extra_time:
			case StaticConf.MatchStatus.final_time:
			case StaticConf.MatchStatus.warm_up_extended_extra_time:
				return false;
			default:
				return true;
		}
	}

	/// <summary>
	/// Returns if a change field is required.
	/// </summary>
	/// <returns><c>true</c>, if change field required, <c>false</c> otherwise.</returns>
	/// <param name="currentStatus">Current status.</param>
	/// <param name="nextStatus">Next status.</param>
	public bool IsChangeFieldRequired(int currentStatus, int nextStatus)
	{
		// A field change happens on entering the regular half-time break and on entering either
		// extra-time warm-up, but not on entering extended_pause.
		if (currentStatus == StaticConf.MatchStatus.regular_time && nextStatus == StaticConf.MatchStatus.regular_pause)
		{
			return true;
		}
		if ((currentStatus == StaticConf.MatchStatus.regular_time && nextStatus == StaticConf.MatchStatus.warm_up_regular_extra_time) ||
			(currentStatus == StaticConf.MatchStatus.extra_time && nextStatus == StaticConf.MatchStatus.warm_up_extended_extra_time))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Restores the regular-period thresholds.
	/// </summary>
	public void Reset()
	{
		this.pauseTime = this.regularPauseTime;
		this.endTime = this.regularEndTime;
	}
}
