/*
 * Bundles what one match-list row needs: the local player's team info, the opponent's team info, a
 * display state and the server match it was built from. Player and opponent are fixed by the
 * constructor. Only the state and the match can be replaced afterwards.
 */
using UnityEngine;

public class MultiplayerMatchInfo
{
	MultiplayerMatchTeamInfo m_player = null;
	
	MultiplayerMatchTeamInfo m_opponent = null;
	
	MultiplayerMatchStateEnum m_matchStateEnum = MultiplayerMatchStateEnum.WAITING;

	Multiplayer.Match match = null;

	public MultiplayerMatchInfo(MultiplayerMatchTeamInfo i_player, MultiplayerMatchTeamInfo i_opponent, MultiplayerMatchStateEnum i_matchStateEnum, Multiplayer.Match imatch)
	{
		m_player = i_player;
		
		m_opponent = i_opponent;
		
		m_matchStateEnum = i_matchStateEnum;
		
		match = imatch;
	}
	
	public MultiplayerMatchTeamInfo player
	{
		get
		{
			return m_player;
		}
	}

	public MultiplayerMatchTeamInfo opponent
	{
		get
		{
			return m_opponent;
		}
	}

	public MultiplayerMatchStateEnum matchStateEnum
	{
		get
		{
			return m_matchStateEnum;
		}
		set
		{
			m_matchStateEnum = value;
		}
	}

	public Multiplayer.Match Match
	{
		get
		{
			return match;
		}
		set
		{
			match = value;
		}
	}

	~MultiplayerMatchInfo()
	{
		m_player = null;
		m_opponent = null;
	}
}
