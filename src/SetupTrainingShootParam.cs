/*
 * Shot setup for training. Difficulty is fixed at the lowest rank limit, and the training-info
 * step does nothing. Wind comes from the scheduled enhanced training data with its vertical part
 * forced to zero, and is stored both in the shot parameters and in the global environment
 * settings.
 */
using UnityEngine;
using FootballManagement;
using Utils;

public class SetupTrainingShootParam : SetupShootParam
{
	public SetupTrainingShootParam() : base()
	{
	}
	
	public static SetupTrainingShootParam Create ()
	{
		return ScriptableObject.CreateInstance<SetupTrainingShootParam>();
	}

	protected override void SetupTrainingInfo()
	{}
	
	protected override void SetupWindParam()
	{
		float windX = 0;
		float windY = 0;
		float windZ = 0;
		
		GetWindFromTrainingData(out windX, out windY, out windZ);

		param.BallExternalForces = Vector3.right*windX + Vector3.up*windY + Vector3.forward*windZ;

		GlobalEnvironmentSettings environmentSettings = GameplayComponents.Instance.GetObjectComponent<GlobalEnvironmentSettings>(StaticConf.GameComponentsID.GlobalEnvironmentSettings);
		environmentSettings.externalForce = param.BallExternalForces;
	}

	// ovverrido per togliere l'adeguacy
	protected override void CalculateMinigameDifficulty()
	{
		// Ignores level and adequacy, so with the default rankLimits the difficulty is 0.25.
		float minLimit = rankLimits[0];
		float minigameDifficulty = minLimit; 
		param.minigameDifficulty = minigameDifficulty;
	}

	/// <summary>
	/// Virtual, so a subclass can supply the wind differently. Only the x and z of windForce are
	/// used here.
	/// </summary>
	protected virtual void GetWindFromTrainingData(out float windX, out float windY, out float windZ)
	{
		ScheduledTraining.ScheduledTrainingData data = ScheduledEnhancedTraining.Instance.CurrentData;
		windX = data.windForce.x;
		windY = 0f;
		data = ScheduledEnhancedTraining.Instance.CurrentData;
		windZ = data.windForce.z;
	}
}
