/*
 * Sets up the shoot phase of a dribbling action. The main player's vision skill and level give an
 * arrow speed and a goal error, which go to the DribblingDirector with force limits from
 * touchParam; the phase becomes SHOOT_ACTION. A rank from comparing level against vision scaled by
 * difficultyFactor, raised by vision inadequacy in the active match, picks which neighbouring
 * table entries to interpolate.
 */
using UnityEngine;
using FootballManagement;
using Utils;
using GameLogic;

public class DribblingShootDirection : BaseCommand
{
    ShootParam param;
	
	[SerializeField]
	private ShootTouchInputParam touchParam;
	
	/// <summary>
	/// Both defaults are overwritten on every execute from the equipped vision skill and
	/// GameInfo.PlayerLevel.
	/// </summary>
	private int currentSkill = 8;
	
	private int playerLevel = 1;
	
	[SerializeField]
	protected float[] difficultyFactor = new float[4]{1f, 1.5f, 2f, 3f};
	
	/// <summary>
	/// Both limit tables need at least six entries, since rank reaches 4 and rank+1 is read; their
	/// first and last entries also bound the clamped results.
	/// </summary>
	[SerializeField]
	protected float[] rankLimitsSpeedArrow = new float[6] {1f, 1.5f, 2f, 2.5f, 3f, 4f};
	
	[SerializeField]
	protected float[] rankLimitsGoalError = new float[6] {0f, 1f, 1.5f, 2f, 2.5f, 3f};
	
	[SerializeField]
	public float attenuacyMultiplier = 2f;
	
	public static new DribblingShootDirection Create()
	{
		return ScriptableObject.CreateInstance<DribblingShootDirection>();
	}
	
	protected override void Execute_pv()
	{		  
		float currentArrowInitialSpeed = 1f;
		float currentGoalError = 1f;
		
		CalculateTackleDifficulty(out currentArrowInitialSpeed, out currentGoalError);
		
        DribblingDirector dribblingDirector = GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);
		
        dribblingDirector.ArrowMinForceValue = touchParam.minForceValue;
		dribblingDirector.ArrowMaxForceValue = touchParam.maxForceValue*0.75f;
		dribblingDirector.ArrowSpeedMultiplier = currentArrowInitialSpeed;
		dribblingDirector.LeftGoalError = currentGoalError;
		dribblingDirector.RightGoalError = currentGoalError;
		dribblingDirector.Dribbling_phase = DribblingInfo.DRIBBLING_PHASE.SHOOT_ACTION;
		
		commandEndCallback();
	}
	
	private void CalculateTackleDifficulty(out float currentArrowSpeed, out float currentGoalError)
	{			
		FootballSkillsData footballSkills = ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip;
		currentSkill = footballSkills.vision;
		playerLevel = GameInfo.PlayerLevel;
		
		//Obtener el rank del speed arrow
		int rank = 0;
		int highestRank = 4;
		// Example: vision 10 and level 12 fail 12 <= 10 but pass 12 <= 15, giving rank 1.
		if(playerLevel  <= (currentSkill * difficultyFactor[0])){
			rank = 0;
		}
		else if(playerLevel  <= (currentSkill * difficultyFactor[1])){
			rank = 1;
		}
		else if(playerLevel  <= (currentSkill * difficultyFactor[2])){
			rank = 2;
		}
		else if(playerLevel  <= (currentSkill * difficultyFactor[3])){
			rank = 3;
		}
		else{
			rank = 4;
		}
		
		//calculos para arrowSpeed y goalError, el speed del arrow interpolando segun el playerLevel
		// -attenuacyMultiplier: modificador con peso inverso,  sirve para atenuar los valores calculados
		float difficultyDivider = 100f / rankLimitsSpeedArrow[0] * attenuacyMultiplier;
		int adeguacyDelta = 0;
		int visionInadeguacyFactor = CalculateVisionAdequacyFactor(out adeguacyDelta);
		// Clamping to highestRank keeps rank+1 inside the tables; rank 3 plus factor 3 becomes 4.
		rank = Mathf.Clamp(rank + visionInadeguacyFactor, 0, highestRank);
		float[] valuesArrow = {rankLimitsSpeedArrow[rank], rankLimitsSpeedArrow[rank+1]};
		// With adeguacyDelta 0 both the factor and the extra term are 0, so the speed is exactly
		// rankLimitsSpeedArrow[rank], 1.5 for rank 1.
		float interpolationFactor = Mathf.Clamp01(playerLevel / (float)currentSkill * adeguacyDelta);
		// The last term adds level times delta divided by 100 / first speed limit *
		// attenuacyMultiplier, 200 with the defaults.
		float calculatedValue = (valuesArrow[1]-valuesArrow[0]) * interpolationFactor + valuesArrow[0] + ((float)playerLevel * adeguacyDelta / difficultyDivider);
		
		// Example: rank 1 raised to 3, delta 1, vision 10, level 12: the factor clamps to 1, so
		// the speed is 0.5 + 2.5 + 12/200 = 3.06.
		currentArrowSpeed = Mathf.Clamp(calculatedValue, rankLimitsSpeedArrow[0], rankLimitsSpeedArrow[rankLimitsSpeedArrow.Length-1]);
		
		//goal Error
		// The first goal error limit is 0, so the divider takes the first non-zero one.
		difficultyDivider = 100f / rankLimitsGoalError[1] * attenuacyMultiplier;
		float[] valuesGoal = {rankLimitsGoalError[rank], rankLimitsGoalError[rank+1]};
		// Here the level term ignores adeguacyDelta; the same example gives 0.5 + 2 + 12/200 =
		// 2.56.
		calculatedValue = (valuesGoal[1]-valuesGoal[0]) * interpolationFactor + valuesGoal[0] + (playerLevel / difficultyDivider);
		currentGoalError = Mathf.Clamp(calculatedValue, rankLimitsGoalError[0], rankLimitsGoalError[rankLimitsGoalError.Length-1]);
	}
	
	private int CalculateVisionAdequacyFactor(out int adeguacyDelta)
	{
		int visionInadeguacyFactor = 0;
		adeguacyDelta = 0;
		
		Player mainPlayer = ManagementDataManager.GetInstance().MainPlayer;
        MatchInPlayManagementData matchInPlay = MatchPlayer.GetInstance().ActiveMatchInPlay;
        
        if (matchInPlay != null && mainPlayer != null)
        {
        	SkillsAdequacy playerAdequacy = AdequacyEvaluator.Evaluate(mainPlayer, matchInPlay.match);
        	// Only when vision is the player's most inadequate skill for the active match do the
        	// factor and delta change; otherwise both stay 0.
        	if (playerAdequacy.MostInadequateSkill != null && playerAdequacy.MostInadequateSkill == PlayerData.PlayerFootballSkill.Vision)
            {
                SkillAdequacyData visionAdequacy = playerAdequacy.GetSkillAdequacy(SkillsAdequacyID.VISION);
                switch (visionAdequacy.adequacy)
                {
                    case SkillAdequacy.NotQuiteAdequate:
                    visionInadeguacyFactor = 2;
                        break;

                    case SkillAdequacy.Inadequate:
                    visionInadeguacyFactor = 3;
                        break;
                }
                
                // Set even when the adequacy adds no rank; positive DeltaPoints give a negative
                // delta, which zeroes the interpolation and lowers the speed.
                adeguacyDelta = -visionAdequacy.DeltaPoints;
            }
        }
		
		return visionInadeguacyFactor;
	}

	protected override void Interrupt_pv () 
	{
		base.Interrupt_pv();
	}
	
	/// <summary>
	/// Empty override: Reset does nothing and skips the base Reset.
	/// </summary>
	public override void Reset()
	{
	}
}
