/*
 * Carries five counters copied from a server turn slot: occasions, successes, failures, goals
 * scored and goals conceded. The match list adds one side's PlayerGoal to the other side's
 * OpponentGoal to get that side's score.
 */
using UnityEngine;

public class MultiplayerPlayerStatistics
{
	int m_occasion;
	int m_success;
	int m_failure;
	int m_playerGoal;
	int m_opponentGoal;
	
	public MultiplayerPlayerStatistics(int i_occasion, int i_success, int i_failure, int i_playerGoal, int i_opponentGoal)
	{
		m_occasion = i_occasion;
		m_success = i_success;
		m_failure = i_failure;
		m_playerGoal = i_playerGoal;
		m_opponentGoal = i_opponentGoal;
	}
	
	public int Occasion
	{
		get
		{
			return m_occasion;
		}
	}
	
	public int Success
	{
		get
		{
			return m_success;
		}
	}

	public int Failure
	{
		get
		{
			return m_failure;
		}
	}

	public int PlayerGoal
	{
		get
		{
			return m_playerGoal;
		}
	}

	public int OpponentGoal
	{
		get
		{
			return m_opponentGoal;
		}
	}

	~MultiplayerPlayerStatistics()
	{
	}
}
