/*
 * Pairs one side's player info with that side's goal total and statistics, none of which change
 * after construction. When omitted, goals default to zero and statistics to null.
 */
using UnityEngine;

public class MultiplayerMatchTeamInfo
{
	MultiplayerPlayerInfo m_playerInfo = null;

	int m_goals = 0;

	MultiplayerPlayerStatistics m_statistics = null;

	public MultiplayerMatchTeamInfo(MultiplayerPlayerInfo i_playerInfo, int i_goals = 0, MultiplayerPlayerStatistics i_statistics = null)
	{
		m_playerInfo = i_playerInfo;
		m_goals = i_goals;
		m_statistics = i_statistics;
	}

	public MultiplayerPlayerInfo playerInfo
	{
		get
		{
			return m_playerInfo;
		}
	}
	
	public int goals
	{
		get
		{
			return m_goals;
		}
	}
	
	public MultiplayerPlayerStatistics statistics
	{
		get
		{
			return m_statistics;
		}
	}

	~MultiplayerMatchTeamInfo()
	{
		m_playerInfo = null;
		m_statistics = null;
	}
}
