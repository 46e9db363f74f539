/*
 * Command objects turn property bags into calls on player and team behaviours, and a static helper
 * picks a random match difficulty weighted by how adequate the main player's skills are for the
 * active match. Each command reads its arguments from CmdProps, calls its receiver and returns the
 * receiver's result or null.
 */
using System;
using FootballManagement;
using MatchSimulator;
using StaticConf;
using Player = FootballManagement.Player;
using UnityEngine;

/// <summary>
/// Commands.
/// </summary>
public class Cmd_GetPlayChance : BaseCmd<ISoccerPlayerBehaviour>
{
	public Cmd_GetPlayChance (ISoccerPlayerBehaviour recv) : base (recv)
	{
	}
	public override  object Execute (CmdProps props)
	{
		// Missing props fall back to once = false and phaseId = -1, so a bare property bag still
		// works.
		bool once = props.HasProp (PhaseCustomProp.Once) ? (bool)props.GetProp (PhaseCustomProp.Once) : false;
		int phaseId = props.HasProp (PhaseCustomProp.PhaseId) ? (int)props.GetProp (PhaseCustomProp.PhaseId) : -1;
		return receiver.GetPlayChance (once, phaseId);
	}
}
public class Cmd_ResetPlayedPhases : BaseCmd<ISoccerPlayerBehaviour>
{
	public Cmd_ResetPlayedPhases (ISoccerPlayerBehaviour recv) : base (recv)
	{
	}
	public override  object Execute (CmdProps props)
	{
		receiver.ResetPlayedPhases ();
		return null;
	}
}
public class Cmd_IncrementInactivity : BaseCmd<ISoccerPlayerBehaviour>
{
	public Cmd_IncrementInactivity (ISoccerPlayerBehaviour recv) : base (recv)
	{
	}
	public override  object Execute (CmdProps props)
	{
		// The values are unboxed as float, so they must be stored as floats; a boxed int would
		// throw InvalidCastException.
		float inactivity = (float)props.GetProp (PhaseCustomProp.Inactivity);
		float matchTime = (float)props.GetProp (PhaseCustomProp.MatchTime);
		receiver.IncrementInactivity (inactivity, matchTime);
		return null;
	}
}

public class Cmd_RestoreTeamSkills : BaseCmd<ISoccerTeamBehaviour>
{
	public Cmd_RestoreTeamSkills (ISoccerTeamBehaviour recv) : base (recv)
	{
	}
	public override  object Execute (CmdProps props)
	{
		receiver.RestoreTeamSkills ();
		return null;
	}
}

public class SchemaDifficulty
{
	private struct DiffConfig
	{
		public float easyProb;
		public float normalProb ;
		public float hardProb ;
	}

	private static DiffConfig inadeguate;
	private static DiffConfig notQuiteAdeguate;
	private static DiffConfig adeguate;

	
	static SchemaDifficulty()
	{
		// Each config holds cumulative thresholds: inadequate gives Easy for a roll up to 0.15,
		// Normal up to 0.35 and Hard above that, which is 15%, 20% and 65%.
		inadeguate.easyProb   = 0.15f;
		inadeguate.normalProb = 0.35f;
		inadeguate.hardProb   = 1.00f;
		
		notQuiteAdeguate.easyProb   = 0.2f;
		notQuiteAdeguate.normalProb = 0.55f;
		notQuiteAdeguate.hardProb   = 1.00f;
		
		adeguate.easyProb   = 0.25f;
		adeguate.normalProb = 0.6f;
		adeguate.hardProb   = 1.00f;
	}

	/**
	 * this function change the scheme difficutly according to player skills
	 */
	public static void SetSchemaDifficulty() {
		Player player = ManagementDataManager.GetInstance().MainPlayer;
		MatchInPlayManagementData matchInPlayMgD = MatchPlayer.GetInstance().ActiveMatchInPlay;

		// Without an active match the current difficulty is left unchanged.
		if ( matchInPlayMgD != null )
		{
            SkillsAdequacy adequacy = AdequacyEvaluator.Evaluate(player, matchInPlayMgD.match);
			
			DiffConfig diffCfg;
			switch ( adequacy.total.adequacy)
			{
				case SkillAdequacy.Inadequate:
					diffCfg = inadeguate;
				break;
				case SkillAdequacy.NotQuiteAdequate:
					diffCfg = notQuiteAdeguate;
				break;
				default:
					diffCfg = adeguate;
				break;
			}
			
			float roll = UnityEngine.Random.Range( 0.0f, 1f);
			
			// The thresholds are checked from the top down: with the adequate config, a roll of
			// 0.5 is not above 0.6 but is above 0.25, which gives Normal.
			if ( roll > diffCfg.normalProb )
			{
				Difficulty.SetDifficulty( Difficulty.DifficultyLevel.Hard);
			}
			else if ( roll > diffCfg.easyProb )
			{
                Difficulty.SetDifficulty(Difficulty.DifficultyLevel.Normal);
			}
			else
			{
                Difficulty.SetDifficulty(Difficulty.DifficultyLevel.Easy);
			}
		}
	}

}
