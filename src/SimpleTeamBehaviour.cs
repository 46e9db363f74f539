using MatchSimulator;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Simple team behaviour.
/// </summary>
public class SimpleTeamBehaviour : IActorBehaviour, ISoccerTeamBehaviour
{
	private SimulatorTeamData teamData;
	private SimulatorTeamData beginningTeamData;
	private Actor lastPlayer;
	private Action<ActorBehaviourNotify> behaviourNotify;

	/// <summary>
	/// Fixed chances with factor 0, so each draw depends only on the values ChoosePlayer writes
	/// before it.
	/// </summary>
	private RandomDrawer<int> playerDrawer = new RandomDrawer<int> ( (int) DateTime.Now.Ticks, ChanceType.Fixed);
	private MatchSimulator.CmdProps getPlayerChanceProps = new CmdProps ();

	int redCardReceived = 0;

	/// <summary>
	/// Binds the command for team behaviour
	/// </summary>
	public void Bind (Dictionary<string, BCMD> commands)
	{
		commands.Add ("restore_skills", new Cmd_RestoreTeamSkills (this));
	}
	public void BindNotifyCallback (Action<ActorBehaviourNotify> onBehaviourNotify)
	{
		behaviourNotify = onBehaviourNotify;
	}

	/// <summary>
	/// Prepare the team data in order to manage an increasing of momentum and the drawer for player
	/// </summary>
	public void BeginSimulation (Actor self)
	{
		teamData = (SimulatorTeamData)self.ActorData;
		// Keeps a separate data object, read back by RestoreTeamSkills after goals have lowered
		// the live values.
		beginningTeamData = (SimulatorTeamData)self.GetActorData ();
		redCardReceived = 0;
		teamData.Momentum = 0;
		playerDrawer.Clear ();
		for (int i = 0; i < self.Actors.Count; i++) {
			// The drawer key is the player's position in Actors, so that list must keep its order
			// for the whole simulation.
			playerDrawer.Add ( i, 1, 0.0f);
		}
	}

	public void EndSimulation (Actor self)
	{
	}

	/// <summary>
	/// Executes the specific behaviour of a team according to the message flow
	/// </summary>
	public void Execute (Actor self, SimulationData simulationData)
	{
        SoccerRequestData requestData = ( SoccerRequestData ) simulationData.RequestData;

		Phase phase = self.Phases [simulationData.RequestData.PhaseId];
		if (self.PhaseBehaviours.ContainsKey (phase.ID)) {

			IPhaseBehaviour phaseBehaviour = self.PhaseBehaviours [phase.ID];
			phase.Execute (self.Response, phaseBehaviour, simulationData);

		} else {

			Actor player = null;
			bool imLastPlayer = false;
		
			getPlayerChanceProps.Reset ();
			getPlayerChanceProps.SetProp (PhaseCustomProp.PhaseId, simulationData.RequestData.PhaseId);

			// The last player keeps the ball only when the phase asks for it and that player's own
			// chance is above zero.
			if (self.Phases [simulationData.RequestData.PhaseId].HasProp (PhaseCustomProp.LastPlayer) && (bool)self.Phases [simulationData.RequestData.PhaseId].GetProp (PhaseCustomProp.LastPlayer) && lastPlayer != null)
				imLastPlayer = true;

			//Reset interno avviato in fine partita
			//Per azioni del tipo final_penalty azzero played_phases
			if (requestData.ResetPenaltiesTeamFormation) {
				ResetFinalPenaltiesKicks (self.Actors);
			}

			bool once = self.Phases [simulationData.RequestData.PhaseId].HasProp (PhaseCustomProp.Once) ? (bool)self.Phases [simulationData.RequestData.PhaseId].GetProp (PhaseCustomProp.Once) : false;
			getPlayerChanceProps.SetProp (PhaseCustomProp.Once, once);

			//Se serve, forzo il calciatore all'esecuzione dell'azione
			if (requestData.ForcePlayer != -1)
                {
                    player = self.GetActorByID(requestData.ForcePlayer);
                }
			else
			{
				if (imLastPlayer && (float)lastPlayer.ExecuteCommand ("get_play_chance", getPlayerChanceProps) > 0)
				{
                    player = lastPlayer;
				}
				else
				{
                    player = ChoosePlayer(self.Actors);
				}
			}

			// Every player except the chosen one gets more inactivity, so the longer someone waits
			// the more likely they are to be picked later.
			lastPlayer = player;
		
			//Incremento l'inattività del calciatore che non è stato scelto.
			MatchSimulator.CmdProps props = new MatchSimulator.CmdProps ();
			props.SetProp (PhaseCustomProp.Inactivity, phase.GetProp (PhaseCustomProp.Inactivity));
			props.SetProp (PhaseCustomProp.MatchTime, requestData.matchTime);
			for (int i = 0; i < self.Actors.Count; i++) {
				if (self.Actors [i].ID != player.ID)
					self.Actors [i].ExecuteCommand ("increment_inactivity", props);
			}
		
			//Notifico l'handler
			TeamBehaviourNotify notify = null;
			// The notify type follows the chosen player: the human's player gives HumanPlayerChosen,
			// anyone else CPUPlayerChosen. The callback must be bound before Execute.
			if ((player.ActorData.Flags & (int)PlayerFlags.Human) > 0)
				notify = new TeamBehaviourNotify (MatchSimulator.Const.TeamBehaviourNotify.HumanPlayerChosen, player);
			else
				notify = new TeamBehaviourNotify (MatchSimulator.Const.TeamBehaviourNotify.CPUPlayerChosen, player);
			behaviourNotify.Invoke (notify);

			player.Execute (self.Response, simulationData);
		}
    }

    /// <summary>
    /// Updates the data.
    /// </summary>
    public void UpdateData(Actor self, SimulationData simulationData)
	{
		SoccerResponseData responseData = (SoccerResponseData)simulationData.ResponseData;
        SoccerRequestData requestData = (SoccerRequestData)simulationData.RequestData;

        if (responseData.RedCard)
		{
            redCardReceived++;

            // Each red card takes a point off all three skills, never below 1.
            teamData.Midfield = UnityEngine.Mathf.Max (1, teamData.Midfield - 1);
			teamData.Attack = UnityEngine.Mathf.Max (1, teamData.Attack - 1);
			teamData.Defence = UnityEngine.Mathf.Max (1, teamData.Defence - 1);
		} else if (responseData.Assist || responseData.Goal) {
            //NO EFFETTO MOMENTUM ON PENALTIES

            if ( requestData.PhaseId != MatchSimulator.StaticConf.ID.Phase.final_penalty)
            {
                // A goal or assist cuts Attack to a quarter, e.g. 8 to 2, and Midfield by 0.5,
                // without a floor of 1; RestoreTeamSkills restores them.
                teamData.Attack /= 4;
                teamData.Midfield -= 0.5f;
            }
		}
    }

    /// <summary>
    /// Creates the specific behaviour
    /// </summary>
    /// <returns>The create.</returns>
	public static IActorBehaviour Create ()
	{
		return new SimpleTeamBehaviour ();
	}


	/// <summary>
	/// Command: Team skills get back to the beginning value, reduced by the red cards received
	/// </summary>
	public void RestoreTeamSkills ()
	{
        // The restore takes one point per red card off the starting value, the same cost
        // UpdateData applied, with the same floor of 1.
        teamData.Attack = UnityEngine.Mathf.Max (1, beginningTeamData.Attack - redCardReceived);
        teamData.Midfield = UnityEngine.Mathf.Max (1, beginningTeamData.Midfield - redCardReceived);
        teamData.Defence = UnityEngine.Mathf.Max (1, beginningTeamData.Defence - redCardReceived);
	}

	/// <summary>
	/// Placeholder for a specific team behaviour.
	/// </summary>
	/// <param name="phase">Phase.</param>
	public void ExecuteBehaviour (Phase phase, SimulationData simulationData)
	{
	}

	/// <summary>
	/// Chooses the player by chance, players without an own chance share the remaining chance.
	/// </summary>
	/// <param name="actors">List of players for this team.</param>
	public Actor ChoosePlayer (List<Actor> actors)
	{
		Dictionary<int, float> chances = new Dictionary<int, float> ();
		float assignedChance = 0;
		float neutralPlayers = 0;

		for (int i = 0; i < actors.Count; i++) {
			float chance = (float)actors [i].ExecuteCommand ("get_play_chance", getPlayerChanceProps);
			chances.Add (i, chance);
			// Explicit chances add up to at most 100; neutral players share what is left equally.
			// With 60 assigned and 4 neutral, each neutral gets 10.
			if (chance < 0)
				neutralPlayers++;
			else
				assignedChance = UnityEngine.Mathf.Min (100f, assignedChance + chance);
		}

		float remainingChance = neutralPlayers > 0 ? (100f - assignedChance) / neutralPlayers : 0f;
		for (int i = 0; i < actors.Count; i++) {
			playerDrawer.ModifyChance (i, chances [i] < 0f ? remainingChance : chances [i]);
		}
		// Uses the props that Execute set for this phase, so it must be called after they are
		// filled.
		return actors [playerDrawer.Extract ()];
	}

	public void ResetFinalPenaltiesKicks (List<Actor> actors)
	{
		for (int i = 0; i < actors.Count; i++) {
			actors [i].ExecuteCommand ("reset_played_phases", null);
		}
        
	}
}
