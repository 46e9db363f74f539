using MatchSimulator;
using System;
using System.Collections.Generic;
using System.Linq;
using MatchDataConverter;

/// <summary>
/// Simple human player behaviour.
/// </summary>
public class SimpleHumanPlayerBehaviour : IActorBehaviour, ISoccerPlayerBehaviour
{
	/// <summary>
	/// Percentage points on the 0-100 scale the team drawer shares out.
	/// </summary>
	private const float shootChance = 35f;
	private SimulatorPlayerData playerData;
	private FootballPlayerData sharedPlayerData;
	private List<int> playedPhases = new List<int> ();
    int regularTime = 1;
	private int playedActions;
	private float currentShootChance;
	private float previousMatchTime;

	// Create new behaviour.
	public static IActorBehaviour Create ()
	{
		return new SimpleHumanPlayerBehaviour ();
	}
	public void Bind (Dictionary<string, BCMD> commands)
	{
		commands.Add ("get_play_chance", new Cmd_GetPlayChance (this));
		commands.Add ("increment_inactivity", new Cmd_IncrementInactivity (this));
		commands.Add ("reset_played_phases", new Cmd_ResetPlayedPhases (this));
	}
	public void  BindNotifyCallback (Action<ActorBehaviourNotify> onBehaviourNotify)
	{
	}
	public void BeginSimulation (Actor self)
	{
		playerData = (SimulatorPlayerData)self.ActorData;
		FootballMatchData matchData = GameplayComponents.Instance.GetComponentAs<FootballMatchData> (StaticConf.GameComponentsID.MatchData);
		sharedPlayerData = matchData.GetPlayerByID (self.ID);
		playerData.Inactivity = 0;
		previousMatchTime = 0;
		playedPhases.Clear ();
		playedActions = 0;
	}
	public void EndSimulation (Actor self)
	{
		sharedPlayerData = null;
	}

	public void Execute (Actor self, SimulationData simulationData)
	{	
		SchemaDifficulty.SetSchemaDifficulty ();
		SoccerRequestData requestData = (SoccerRequestData)simulationData.RequestData;
        // After the 90th minute this is 0, so the action-limit check below always passes and the
        // player is not capped in extra time.
        regularTime = requestData.matchTime > 90 ? 0 : 1;
		if (!playedPhases.Contains (simulationData.RequestData.PhaseId))
			playedPhases.Add (simulationData.RequestData.PhaseId);

		//conteggio delle azioni giocate
		playedActions++;

		SoccerResponseData responseData = (SoccerResponseData)simulationData.ResponseData;

		responseData.ActorId = self.ID;
		responseData.ActivePlayer = (SimulatorPlayerData)self.ActorData;

		Phase phase = self.Phases [simulationData.RequestData.PhaseId];
		if ((float)phase.GetProp (PhaseCustomProp.Inactivity) > 0)
			playerData.Inactivity = 0;

		IPhaseBehaviour phaseBehaviour = self.PhaseBehaviours [simulationData.RequestData.PhaseId];
		phase.Execute (self.Response, phaseBehaviour, simulationData);
	}
	public void UpdateData (Actor self, SimulationData simulationData)
	{
		SoccerResponseData responseData = (SoccerResponseData)simulationData.ResponseData;

		if ( responseData.Injured )
			playerData.Injured = true;

		if ( responseData.YellowCard)
			playerData.YellowCard++;

		if ( responseData.RedCard)
			playerData.RedCard++;

		// Copies injury to the shared match data used outside the simulator; EndSimulation clears
		// that reference, so UpdateData must not run after it.
		sharedPlayerData.Injured = playerData.Injured;
	}

    public float GetPlayChance(bool once, int phaseId)
    {
		float pacingMultiplier = MatchDataUtils.GetPacingSimulatorMultiplier (playerData.Pacing);
		currentShootChance = shootChance * playerData.DeltaPitch;

		//teamRelation influisce di +/- 2% del valore percentuale su di un'azione.
		float teamRelationMultiplier = ( playerData.TeamRelation - 50) / 25;

		//La chance finale è data da tutti i contributi.
		float chance = pacingMultiplier + teamRelationMultiplier + playerData.DeltaPacing;

		//Contributo dovuto dalla chance in funzione della fase (Se e per quanto attendo il successo di una certa fase).
		if (phaseId == MatchSimulator.StaticConf.ID.Phase.shoot)
			chance = currentShootChance;

		//Massimo numero di azioni possibili.
		int maxActions = MatchDataUtils.GetNumActionsByPacing (playerData.Pacing);

		//Inactivity. Incremento la chance se l'attore ha atteso troppo.
		chance = playerData.Inactivity >= 100 ? 100f : chance;

        //superato il numero massimo di azioni la chance dipende solo dal teamrelation e dall'inattività
		chance = playedActions * regularTime >= maxActions ? (teamRelationMultiplier + playerData.Inactivity / 5) : chance ;

		//Contributo dovuto da eventuali cartellini rossi o dal verificarsi della stessa fase di gioco già chiamata.
		if (once && playedPhases.Contains (phaseId))
			chance = 0f;
		else {
			if (playerData.RedCard > 0)
				chance = 0f;
		}
		// Negative values go to zero here, so this behaviour is never neutral in the team draw.
		chance = chance > 0 ? chance : 0;
        return chance * playerData.PlayFactor;
    }

	/// <summary>
	/// Command: Increments the actor inactivity.
	/// </summary>
	/// <param name="inactivity">Amount of time waiting that an actor does nothing.</param>
	public void IncrementInactivity (float inactivity, float matchTime)
	{
		// Inactivity grows with the minutes since this player's last increment times the phase
		// rate, so the first call counts from minute 0.
		playerData.Inactivity += (matchTime - previousMatchTime) * inactivity;
		previousMatchTime = matchTime;
	}

	public void ResetPlayedPhases ()
	{
		playedPhases.Clear ();
	}
}
