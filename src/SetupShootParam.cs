/*
 * Prepares ShootParam for a shot minigame. It clears the direction, force and spin outputs, resets
 * the game event notification counter, and derives minigameDifficulty from the player level,
 * control skill and control adequacy. It then resets the power-up and status, copies the ball's
 * external forces into the global environment settings, and signals completion. Subclasses can
 * replace the difficulty, training and wind steps.
 */
using UnityEngine;

public class SetupShootParam : BaseCommand 
{
	protected ShootParam param = null;

	[SerializeField] protected float[] difficultyFactor = {1f, 1.5f, 2f, 3f};
	/// <summary>
	/// Difficulty band edges, read at minigameIndex 0 to 4 and the entry after it. The first and
	/// last entries also bound the final result.
	/// </summary>
	[SerializeField] protected float[] rankLimits = {0.25f, 0.25f, 0.375f, 0.475f, 0.6f, 0.725f};
	[SerializeField] public float attenuacyMultiplier = 2;

	
	public SetupShootParam() : base()
	{
	}
	
	public static SetupShootParam Create ()
	{
		return ScriptableObject.CreateInstance<SetupShootParam>();
	}

	protected override void Execute_pv()
	{
		SetupEssentialParams();

		SetupTrainingInfo();
	
		SetupWindParam();
		
		commandEndCallback();
	}

	protected virtual void SetupEssentialParams()
	{
		param = (ShootParam)this.parameters;

		GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents).ResetNotificationCounter();

		param.direction = Vector3.zero;
		param.out_direction = Vector3.zero;
		param.force = 0;
		param.ball_spin = Vector2.zero;
		param.ball_entrance_force = Vector3.zero;
		
		CalculateMinigameDifficulty();
		
		param.powerUpSelected = ShootPowerUp.None;
		param.minigameCompleted = ShootStatus.WaitShoot;
	}
	
	protected virtual void CalculateMinigameDifficulty()
	{
		FootballManagement.FootballSkillsData skills = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip;
		int playerLevel = GameLogic.GameInfo.PlayerLevel;

		int minigameIndex = 0;

		int indexMax = 4;

		// Level is compared with control times each factor in turn. With control 20 and level 35,
		// the tests against 20 and 30 fail and the one against 40 passes, giving index 2.
		if(playerLevel <= skills.control * difficultyFactor[0])
		{
			minigameIndex = 0;
		}
		else if(playerLevel <= skills.control * difficultyFactor[1])
		{
			minigameIndex = 1;
		}
		else if(playerLevel <= skills.control * difficultyFactor[2])
		{
			minigameIndex = 2;
		}
		else if (playerLevel <= skills.control * difficultyFactor[3])
		{
			minigameIndex = 3;
		}
		else
		{
			minigameIndex = 4;
		}

		// calcola il minigioco
		float attenuacy = 100 / rankLimits[0] * attenuacyMultiplier;
		int adeguacyDelta = 0;
		int controlAdequacyFactor = CalculateControlAdequacyFactor(out adeguacyDelta);
		// Adequacy shifts the band up by 3 or 4, clamped to 4, so index plus one stays inside
		// rankLimits.
		minigameIndex = Mathf.Clamp(minigameIndex + controlAdequacyFactor, 0, indexMax);
		
		float minLimit = rankLimits[minigameIndex];
		float maxLimit = rankLimits[minigameIndex + 1];
		
		// t is zero unless control is the most inadequate skill. In that case the result is just
		// minLimit, for example 0.375 at index 2.
		float t = Mathf.Clamp01(playerLevel / (float)skills.control * adeguacyDelta);

		// Example with control 20, level 35, NotQuiteAdequate and a delta of 2: index 5 clamps to
		// 4, t = 1, and attenuacy = 100 / 0.25 * 2 = 800. That gives 0.125 + 0.6 + 70 / 800 =
		// 0.8125, which is clamped to 0.725.
		float minigameDifficulty = (maxLimit - minLimit) * t + minLimit + playerLevel * adeguacyDelta / attenuacy;
		minigameDifficulty = Mathf.Clamp(minigameDifficulty, rankLimits[0], rankLimits[rankLimits.Length - 1]);
		
		param.minigameDifficulty = minigameDifficulty;
	}

	/// <summary>
	/// Returns 3 for NotQuiteAdequate or 4 for Inadequate, together with the negated delta points,
	/// only when control is the player's most inadequate skill. Otherwise both are 0.
	/// </summary>
	private int CalculateControlAdequacyFactor(out int adeguacyDelta)
	{
		int controlAdequacyFactor = 0;
		adeguacyDelta = 0;
		
		FootballManagement.Player mainPlayer = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
		FootballManagement.MatchInPlayManagementData aMipmd = FootballManagement.MatchPlayer.GetInstance().ActiveMatchInPlay;
		if(aMipmd != null && mainPlayer != null)
		{
			FootballManagement.SkillsAdequacy skillsAdequacy = FootballManagement.AdequacyEvaluator.Evaluate(mainPlayer, aMipmd.match);
			FootballManagement.SkillAdequacyData controlSkillAdequacyData = skillsAdequacy.GetSkillAdequacy(FootballManagement.SkillsAdequacyID.CONTROL);
			if (skillsAdequacy.mostInadequateSkill != null && skillsAdequacy.mostInadequateSkill == FootballManagement.PlayerData.PlayerFootballSkill.Control)
			{
				switch(controlSkillAdequacyData.adequacy)
				{
				case SkillAdequacy.NotQuiteAdequate:
					controlAdequacyFactor = 3;
					break;
				case SkillAdequacy.Inadequate:
					controlAdequacyFactor = 4;
					break;
				}
				
				adeguacyDelta = -controlSkillAdequacyData.DeltaPoints;
			}
		}
		
		return controlAdequacyFactor;
	}

	protected virtual void SetupTrainingInfo() {}
	
	protected virtual void SetupWindParam()
	{
		GlobalEnvironmentSettings environmentSettings = GameplayComponents.Instance.GetObjectComponent<GlobalEnvironmentSettings>(StaticConf.GameComponentsID.GlobalEnvironmentSettings);
		environmentSettings.externalForce = param.BallExternalForces;
	}


    /// <summary>
    /// Drops the parameter reference before the base interrupt runs.
    /// </summary>
    protected override void Interrupt_pv()
    {
		param = null;
        base.Interrupt_pv();
    }
}
