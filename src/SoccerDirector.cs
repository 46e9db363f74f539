/// <summary>
/// Drives a soccer match one action at a time. Each action gets a phase category, a phase and an
/// acting team, and the response then updates score, possession and field zone. The corner, contact
/// and foul flags carry one response's result into the choice of the next category.
/// </summary>
public class SoccerDirector : MatchSimulator.IDirectorBehaviour
{
	/// <summary>
	/// One weighted drawer per phase category, keyed by category id and rebuilt on every
	/// BeginSimulation.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, RandomDrawer<int>> phaseDrawers = new System.Collections.Generic.Dictionary<int, RandomDrawer<int>>();

	private bool corner;

	private bool contact;

	private bool foul;

	private float matchTime;

	private int lastPhaseCategory;

	private SoccerDirectorData soccerDirectorData;

	private SoccerTimeDirector timeDirector;

	public static MatchSimulator.IDirectorBehaviour Create()
	{
		return new SoccerDirector();
	}

	/// <summary>
	/// The method called to check the configuration of the simulator before the simulation starts
	/// </summary>
	/// <returns><c>false</c>, if there are errors in the configuration/</returns>
	/// <param name="self">the director evoking this method.</param>
	/// <param name="actors">the <list type="MatchSimulator.Actor">list</see> of active <see cref="MatchSimulator.Actor"/> in the simulation.</param>
	public bool CheckConfiguration(MatchSimulator.Director self, System.Collections.Generic.List<MatchSimulator.Actor> actors)
	{
		// This casts the director's data directly, so CheckConfiguration assumes the director was
		// configured with a SoccerDirectorData.
		SoccerDirectorData soccerDirectorData = (SoccerDirectorData)self.DirectorData;

		// -1 means "not forced". A forced player is valid only inside a forced team that exists
		// among the actors and contains that player.
		if (soccerDirectorData.SpecialRules.forcePlayerId != -1)
		{
			if (self.GetActorById(soccerDirectorData.SpecialRules.forceTeamId) != null)
			{
				if (self.GetActorById(soccerDirectorData.SpecialRules.forceTeamId).GetActorByID(soccerDirectorData.SpecialRules.forcePlayerId) == null)
				{
					UnityEngine.Debug.LogError("SOCCER DIRECTOR: Forced team doesn't contains forced player! Check special rules in SoccerDirectorData!");
					return false;
				}
			}
			else
			{
				UnityEngine.Debug.LogError("SOCCER DIRECTOR: Cannot force player without forcing team! Check special rules in SoccerDirectorData!");
				return false;
			}
		}


		// A forced phase must belong to the forced category's chance table, or GetNextPhase would
		// return an id that the drawer for that category cannot produce.
		if (soccerDirectorData.SpecialRules.forcePhaseId != -1)
		{

			if (self.PhaseCategoryChance.ContainsKey(soccerDirectorData.SpecialRules.forcePhaseCategory))
			{
				if (!self.PhaseCategoryChance[soccerDirectorData.SpecialRules.forcePhaseCategory].ContainsKey(soccerDirectorData.SpecialRules.forcePhaseId))
				{
					UnityEngine.Debug.LogError("SOCCER DIRECTOR: Forced phase category (" + SimulatorConfiguration.Instance.GetGroupComment(soccerDirectorData.SpecialRules.forcePhaseCategory) + ") doesn't contains forced phase (" + SimulatorConfiguration.Instance.GetPhaseName(soccerDirectorData.SpecialRules.forcePhaseId) + ")! Check special rules in SoccerDirectorData!");
					return false;
				}
			}
			else
			{
				UnityEngine.Debug.LogError("SOCCER DIRECTOR: Cannot force phase without forcing phase category! Check special rules in SoccerDirectorData!");
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Inits the drawers.
	/// </summary>
	/// <param name="phaseCategoryChance">Phase category chance.</param>
	/// <param name="phaseCategoryFactor">Phase category factor.</param>
	private void InitDrawers(System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, float>> phaseCategoryChance, System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, float>> phaseCategoryFactor)
	{
		phaseDrawers.Clear();
		foreach (int phaseCategory in phaseCategoryChance.Keys)
		{
			// All drawers are seeded from the clock, so drawn phases differ from run to run and
			// cannot be reproduced. Drawers created in the same tick share a seed.
			phaseDrawers.Add(phaseCategory, new RandomDrawer<int>((int)System.DateTime.Now.Ticks, ChanceType.Fixed));
			foreach (int phaseId in phaseCategoryChance[phaseCategory].Keys)
			{
				float chance = phaseCategoryChance[phaseCategory][phaseId];
				// The factor table must have the same category and phase keys as the chance table.
				// A key missing there throws KeyNotFoundException.
				float factor = phaseCategoryFactor[phaseCategory][phaseId];
				phaseDrawers[phaseCategory].Add(phaseId, chance, factor);
			}
		}
	}

	/// <summary>
	/// 
	/// The method called to create a new match data instance. This method is called by the director on a 
	/// match simulation pipeline initialization
	/// </summary>
	/// <param name="matchData"><see cref="MatchSimulator.BaseMatchData"/> created by this method.</param>
	/// <param name="actors">the <list type="MatchSimulator.Actor">list</see> of active <see cref="MatchSimulator.Actor"/> in the simulation.</param>
	public void CreateMatchData(out MatchSimulator.BaseMatchData matchData, System.Collections.Generic.List<MatchSimulator.Actor> actors)
	{
		// Only the first two actors become the teams, so the list must hold at least two, with
		// team data in ActorData.
		matchData = new SimulatorMatchData(actors[0].ID, (SimulatorTeamData)(object)actors[0].ActorData, actors[1].ID, (SimulatorTeamData)(object)actors[1].ActorData);
	}

	/// <summary>
	/// 
	/// The method called to create a new simulation data instance. This method is called by the director on a 
	/// match simulation pipeline initialization
	/// </summary>
	/// <param name="simulationData"><see cref="MatchSimulator.BaseMatchData"/> created by this method.</param>
	/// <param name="actors">the <list type="MatchSimulator.Actor">list</see> of active <see cref="MatchSimulator.Actor"/> in the simulation.</param>
	public void CreateSimulationData(out MatchSimulator.SimulationData simulationData, System.Collections.Generic.List<MatchSimulator.Actor> actors)
	{
		simulationData = new MatchSimulator.SimulationData(new SoccerRequestData(), new SoccerResponseData());
	}

	/// <summary>
	/// 
	/// The method called to start simulation
	/// </summary>
	/// <param name="self">the director owner of this method.</param>
	/// <param name="actors">the <list type="MatchSimulator.Actor">list</see> of active <see cref="MatchSimulator.Actor"/> in the simulation.</param>
	public void BeginSimulation(MatchSimulator.Director self, System.Collections.Generic.List<MatchSimulator.Actor> actors)
	{
		this.soccerDirectorData = (SoccerDirectorData)self.DirectorData;
		// The time director reads its thresholds once here, so changing them in SoccerDirectorData
		// mid-match has no effect until the next BeginSimulation.
		this.timeDirector = new SoccerTimeDirector(this.soccerDirectorData.RegularPauseTimeThreshold, this.soccerDirectorData.RegularEndTimeThreshold, this.soccerDirectorData.OvertimePauseTimeThreshold, this.soccerDirectorData.OvertimeEndTimeThreshold);
		this.soccerDirectorData.SpecialRules.phaseProgram.Restart();
		// The program is rewound and advanced to its first entry, so currentEntry is valid before
		// the first action is picked.
		this.soccerDirectorData.SpecialRules.phaseProgram.NextEntry();
		this.corner = false;
		this.contact = false;
		this.foul = false;
		this.InitDrawers(self.PhaseCategoryChance, self.PhaseCategoryFactor);
	}

	/// <summary>
	/// 
	/// The method called by the director to prepare <see cref="MatchSimulator.SimulationData.RequestData"/>
	/// that is sent to an actor in order to elaborate some sort of response
	/// </summary>
	/// <returns>a <see cref="MatchSimulator.SimulatorError"/> containing the error code, <see cref="MatchSimulator.SimulatorError.NoErrorExecute"/> otherwise.</returns>
	/// <param name="self">the director evoking this method.</param>
	/// <param name="data">the <see cref="MatchSimulator.BaseMatchData"/> associated with a specific selected actors agregate.</param>
	/// <param name="actors">the <list type="MatchSimulator.Actor">list</see> of active <see cref="MatchSimulator.Actor"/> in the simulation.</param>
	/// <param name="simulationData"><see cref="MatchSimulator.SimulationData"/> reference of the simulator.</param>
	public MatchSimulator.SimulatorError ContinueSimulation(MatchSimulator.Director self, MatchSimulator.BaseMatchData data, System.Collections.Generic.List<MatchSimulator.Actor> actors, ref MatchSimulator.SimulationData simulationData)
	{
		SimulatorMatchData soccerMatchData = (SimulatorMatchData)data;
		SoccerRequestData soccerRequestData = (SoccerRequestData)simulationData.RequestData;

		// simulationData is reset before status is computed, so a break or the final whistle
		// returns with an empty request.
		simulationData.Reset();

		int currentMatchStatus = soccerMatchData.Status;
		// The status for this step is decided before the phase program's end check below. A
		// finished program overrides any status, including penalties.
		int nextMatchStatus = this.timeDirector.GetNextMatchStatus(soccerMatchData, this.soccerDirectorData.Overtime, this.soccerDirectorData.Penalties, this.soccerDirectorData.firstLegHomeTeamGoals, this.soccerDirectorData.firstLegAwayTeamGoals, soccerMatchData.PlayedActionsCount, this.soccerDirectorData.SpecialRules.maxActionToPlay);

		// Checks if the program is at the end: if yes, then the match is finished
		if (this.soccerDirectorData.SpecialRules.phaseProgram.EndOfProgram)
		{
			nextMatchStatus = StaticConf.MatchStatus.final_time;
		}
		// Field change is tested against the status before this step, so it fires only on the step
		// that enters the break. It then gives the ball to the team that did not kick off.
		if (this.timeDirector.IsChangeFieldRequired(currentMatchStatus, nextMatchStatus))
		{
			ChangeField(soccerMatchData);
		}
		// Skills are restored on every step whose next status is one of these breaks. This can
		// happen more than once if a break lasts several steps.
		if (nextMatchStatus == StaticConf.MatchStatus.regular_pause || nextMatchStatus == StaticConf.MatchStatus.warm_up_regular_extra_time || nextMatchStatus == StaticConf.MatchStatus.warm_up_extended_extra_time)
		{
			//Restore the players skills during the breaks
			this.RestoreTeamSkills(actors);
		}

		if (this.timeDirector.IsMatchStatusPlayable(nextMatchStatus))
		{

			soccerMatchData.Status = nextMatchStatus;

			int pick = 0;


			// The flags set by the previous UpdateData are read here and cleared straight after,
			// so each one affects exactly one category pick.
			pick = GetNextPhaseCategory(soccerMatchData, contact, corner, foul);

			// The category is remembered so that, without a new foul, GetPhaseCategory can stay in
			// InAreaFoulConsequences and UpdateData can keep possession on a foul in that
			// category.
			this.lastPhaseCategory = pick;
			this.corner = false;
			this.contact = false;
			this.foul = false;
			int phaseIdPick = GetNextPhase(pick);
			int phaseUID = self.PhaseCategoryUID[pick][phaseIdPick];
			int actorPick = soccerMatchData.BallPossession;
			// Phases that do not need possession are played by the defending team, so the acting
			// team becomes the one without the ball.
			bool possessionNeeded = (bool)self.Phases[phaseIdPick].GetProp(PhaseCustomProp.PossessionNeeded);
			if (!possessionNeeded)
			{
				if (soccerMatchData.BallPossession == soccerMatchData.Team1)
				{
					actorPick = soccerMatchData.Team2;
				}
				else
				{
					actorPick = soccerMatchData.Team1;
				}
			}

			//if teamId or playerId are forced the active player and team are setted
			if (this.soccerDirectorData.SpecialRules.forceTeamId != -1)
			{
				actorPick = this.soccerDirectorData.SpecialRules.forceTeamId;

				if (possessionNeeded)
				{
					soccerMatchData.BallPossession = (soccerMatchData.BallPossession == actorPick ? soccerMatchData.BallPossession : this.GetOtherTeam(soccerMatchData.BallPossession, soccerMatchData.Team1, soccerMatchData.Team2));
				}
				else
				{
					soccerMatchData.BallPossession = (soccerMatchData.BallPossession != actorPick ? soccerMatchData.BallPossession : this.GetOtherTeam(soccerMatchData.BallPossession, soccerMatchData.Team1, soccerMatchData.Team2));
				}
			}

			// Choosing creature
			soccerRequestData.Team1 = soccerMatchData.Team1;
			soccerRequestData.Team2 = soccerMatchData.Team2;
			soccerRequestData.PhaseId = phaseIdPick;
			soccerRequestData.PhaseUid = phaseUID;
			soccerRequestData.ActorId = actorPick;
			soccerRequestData.MyTeam = soccerMatchData.TeamsData[soccerRequestData.ActorId];
			// The adversary is whichever of the two teams is not the actor. This assumes ActorId
			// is Team1 or Team2.
			soccerRequestData.AdversaryTeam = soccerRequestData.ActorId == soccerMatchData.Team1 ? soccerMatchData.TeamsData[soccerMatchData.Team2] : soccerMatchData.TeamsData[soccerMatchData.Team1];
			soccerRequestData.BallPossessionTeam = soccerMatchData.TeamsData[soccerMatchData.BallPossession];
			soccerRequestData.NotBallPossessionTeam = soccerMatchData.BallPossession == soccerMatchData.Team1 ? soccerMatchData.TeamsData[soccerMatchData.Team2] : soccerMatchData.TeamsData[soccerMatchData.Team1];

			soccerRequestData.TeamIsAttacking = MatchSimulator.SimulatorTools.TeamIsAttacking(soccerRequestData.ActorId, soccerRequestData.Team1, soccerRequestData.Team2, soccerRequestData.BallPossessionTeam.ID, soccerMatchData.PitchPosition);
			soccerRequestData.TeamIsDefending = MatchSimulator.SimulatorTools.TeamIsDefending(soccerRequestData.ActorId, soccerRequestData.Team1, soccerRequestData.Team2, soccerRequestData.BallPossessionTeam.ID, soccerMatchData.PitchPosition);
			// The formation is reset every 22 kicks, starting at 0 kicks. For example, it is reset
			// at kick counts 0, 22 and 44.
			soccerRequestData.ResetPenaltiesTeamFormation = soccerMatchData.PenaltiesData.KickedPenalties % 22 == 0 ? true : false;
			soccerRequestData.ForcePlayer = soccerDirectorData.SpecialRules.forcePlayerId;
			soccerRequestData.matchTime = soccerMatchData.MatchTime;
			soccerMatchData.PlayedActionsCount++;
			// The counter is floored at 0 so it cannot go negative across many actions. Forcing is
			// cleared only when expiration is enabled and the counter reaches 0 here.
			this.soccerDirectorData.SpecialRules.forceExpirationCounter = UnityEngine.Mathf.Max(this.soccerDirectorData.SpecialRules.forceExpirationCounter - 1, 0);

			if (this.soccerDirectorData.SpecialRules.forceExpiration && this.soccerDirectorData.SpecialRules.forceExpirationCounter == 0)
			{
				this.soccerDirectorData.SpecialRules.forceExpiration = false;
				this.soccerDirectorData.SpecialRules.forcePhaseCategory = -1;
				this.soccerDirectorData.SpecialRules.forcePhaseId = -1;
				this.soccerDirectorData.SpecialRules.forceTeamId = -1;
				this.soccerDirectorData.SpecialRules.forcePlayerId = -1;
			}
			
			return MatchSimulator.SimulatorError.NoErrorExecute;
		}
		else
		{
			// On non-playable statuses the status is still stored, so the next call moves on from
			// the break or stays final.
			soccerMatchData.Status = nextMatchStatus;
			return MatchSimulator.SimulatorError.NoErrorResponse;
		}
	}

	private int GetOtherTeam(int teamId, int team1, int team2)
	{
		// Any id other than team1 is treated as team2.
		return teamId == team1 ? team2 : team1;
	}

	/// <summary>
	/// Precedence: a forced category first, then the phase program's current entry, then the
	/// rule-based pick.
	/// </summary>
	private int GetNextPhaseCategory(SimulatorMatchData matchData, bool contactOccurred, bool cornerOccurred, bool foulOccurred)
	{
		if (this.soccerDirectorData.SpecialRules.forcePhaseCategory != -1)
		{
			return this.soccerDirectorData.SpecialRules.forcePhaseCategory;
		}
		else if (this.soccerDirectorData.SpecialRules.phaseProgram.HasProgram)
		{
			return this.soccerDirectorData.SpecialRules.phaseProgram.currentEntry.phaseCategory;
		}
		else
		{
			// The flag parameters go unused here; the GetPhaseCategory call passes the flag
			// fields, which were cleared only after this returns.
			return (int)GetPhaseCategory(matchData, contact, corner, foul);
		}
	}

	/// <summary>
	/// The same precedence as the category pick. A forced phase id is used even when the category
	/// came from the program.
	/// </summary>
	private int GetNextPhase(int phaseCategory)
	{
		if (this.soccerDirectorData.SpecialRules.forcePhaseId != -1)
		{
			return this.soccerDirectorData.SpecialRules.forcePhaseId;
		}
		else if (this.soccerDirectorData.SpecialRules.phaseProgram.HasProgram)
		{
			return this.soccerDirectorData.SpecialRules.phaseProgram.currentEntry.phaseId;
		}
		else
		{
			return this.phaseDrawers[phaseCategory].Extract();
		}
	}

	/// <summary>
	/// Order matters: penalties override everything, then contact, corner and midfield. Holding the
	/// ball in your own zone is Defense, before any foul handling.
	/// </summary>
	private SoccerPhaseCategory GetPhaseCategory(SimulatorMatchData matchData, bool contactOccurred, bool cornerOccurred, bool foulOccurred)
	{
		//If the match is in penalties
		if (matchData.Status == StaticConf.MatchStatus.penalties)
		{
			return SoccerPhaseCategory.Penalty;
		}

		if (contactOccurred)
		{
			return SoccerPhaseCategory.Contact;
		}
		if (cornerOccurred)
		{
			return SoccerPhaseCategory.Corner;
		}
		if (matchData.PitchPosition == FieldZone.Midfield)
		{
			return SoccerPhaseCategory.Midfield;
		}
		// Team1Zone counts as Team1's own half. This matches AdvancePitch, which moves Team1 from
		// Team1Zone toward Team2Zone.
		if (matchData.BallPossession == matchData.Team1 && matchData.PitchPosition == FieldZone.Team1Zone || (matchData.BallPossession == matchData.Team2 && matchData.PitchPosition == FieldZone.Team2Zone))
		{
			return SoccerPhaseCategory.Defense;
		}
		else if (this.lastPhaseCategory == (int)SoccerPhaseCategory.InAreaFoulConsequences || foulOccurred)
		{
			return SoccerPhaseCategory.InAreaFoulConsequences;
		}
		return SoccerPhaseCategory.Attack;
	}

	/// <summary>
	/// The method called when the simulator has finished the simulation
	/// </summary>
	/// <param name="self">the director owner of this method.</param>
	public void EndSimulation(MatchSimulator.Director self)
	{
	}

	/// <summary>
	/// 
	/// The method called to update the <context cref="MatchSimulator"/> match data 
	/// based on <see cref="MatchSimulator.SimulationData.ResponseData"/>
	/// </summary>
	/// <param name="self">the director owner of this method.</param>
	/// <param name="matchData">reference to <see cref="MatchSimulator.BaseMatchData"/> updated by this method.</param>
	/// <param name="simulationData">the <see cref="MatchSimulator.SimulationData"/> data that contains an actor response to a simulation event.</param>
	public void UpdateData(MatchSimulator.Director self, ref MatchSimulator.BaseMatchData matchData, MatchSimulator.SimulationData simulationData)
	{
		// Commands run before any match data changes, so they act on state from before this
		// response.
		this.ProcessCommands(self, simulationData);

		SoccerRequestData soccerRequestData = (SoccerRequestData)simulationData.RequestData;
		SoccerResponseData soccerResponseData = (SoccerResponseData)simulationData.ResponseData;

		SimulatorMatchData soccerMatchData = (SimulatorMatchData)matchData;

		// During penalties only the shoot-out tally changes. Match time does not advance and the
		// phase program does not step.
		if (matchData.Status == StaticConf.MatchStatus.penalties)
		{
			this.UpdateFinalPenaltyResult(soccerMatchData, soccerRequestData, soccerResponseData);
		}
		else
		{

			// Match time must land exactly on the float thresholds, because SoccerTimeDirector
			// compares with ==. A step of 1.0 per action keeps whole-number times exact.
			soccerMatchData.MatchTime += soccerResponseData.AdvanceTime;

			// Only one outcome branch runs per response, checked in this order. A goal or assist
			// credits the acting team, and the other team restarts from midfield.
			if (soccerResponseData.Goal || soccerResponseData.Assist)
			{
				AddGoalTo(soccerMatchData, soccerRequestData.ActorId);
				SwitchBallPossessionFrom(soccerMatchData, soccerRequestData.ActorId);
				ChangePitch(soccerMatchData, FieldZone.Midfield);
			}
			else if (soccerResponseData.ChangePossession)
			{
				SwitchBallPossession(soccerMatchData);
			}
			else if (soccerResponseData.AdvancePitch)
			{
				AdvancePitch(soccerMatchData);
			}
			else if (soccerResponseData.Corner)
			{
				this.corner = true;
			}
			else if (soccerResponseData.Contact)
			{
				// After contact the ball goes to the opponent of the acting team, not the current
				// holder. This differs when a phase without possession was played by the defending
				// team.
				this.contact = true;
				SwitchBallPossessionFrom(soccerMatchData, soccerRequestData.ActorId);
			}
			else if (soccerResponseData.YellowCard)
			{
				this.foul = true;
				// Inside the foul-consequence category, cards keep possession unchanged.
				if (lastPhaseCategory != (int)SoccerPhaseCategory.InAreaFoulConsequences)
				{
					SwitchBallPossessionFrom(soccerMatchData, soccerRequestData.ActorId);
				}
			}
			else if (soccerResponseData.RedCard)
			{
				this.foul = true;
				if (lastPhaseCategory != (int)SoccerPhaseCategory.InAreaFoulConsequences)
				{
					SwitchBallPossessionFrom(soccerMatchData, soccerRequestData.ActorId);
				}
			}

			// controllo sul phase program
			if (this.soccerDirectorData.SpecialRules.phaseProgram.HasProgram)
			{
				// An entry with no outcome ids advances on any outcome. Otherwise the program
				// stays on the entry until one of its listed outcomes occurs, so an entry can
				// repeat.
				if (this.soccerDirectorData.SpecialRules.phaseProgram.currentEntry.OutcomeIdsCount == 0 || this.soccerDirectorData.SpecialRules.phaseProgram.currentEntry.HasOutcome(soccerResponseData.OutcomeId))
				{
					this.soccerDirectorData.SpecialRules.phaseProgram.NextEntry();
				}
			}
		}
	}

	/// <summary>
	/// Executes the actor commands if any
	/// </summary>
	/// <param name="self">A reference to the current simulation director.</param>
	/// <param name="simulationData">The simulation data.</param>
	private void ProcessCommands(MatchSimulator.Director self, MatchSimulator.SimulationData simulationData)
	{
		SoccerResponseData responseData = (SoccerResponseData)simulationData.ResponseData;

		for (int i = 0; i < responseData.Commands.Count; ++i)
		{
			int targetActorId = responseData.Commands.GetTargetByIndex(i);
			string cmd = responseData.Commands.GetCommandByIndex(i);
			MatchSimulator.CmdProps targetChild = responseData.Commands.GetPropsByIndex(i);
			MatchSimulator.Actor targetActor = self.GetActorById(targetActorId);
			// Commands aimed at unknown actor ids are ignored.
			if (targetActor != null)
			{
				targetActor.ExecuteCommand(cmd, targetChild);
			}
		}
	}

	private void UpdateFinalPenaltyResult(SimulatorMatchData matchData, SoccerRequestData requestData, SoccerResponseData responseData)
	{
		// The count and both per-team tallies are updated before the turn passes to the other
		// team. The pitch is set to Team1Zone after every kick.
		matchData.PenaltiesData.KickedPenalties++;
		matchData.PenaltiesData.TeamPenaltiesResults[requestData.ActorId].Add(responseData.Goal ? 1 : 0);
		matchData.PenaltiesData.TeamPenaltiesGoal[requestData.ActorId] += responseData.Goal ? 1 : 0;
		SwitchBallPossession(matchData);
		ChangePitch(matchData, FieldZone.Team1Zone);
	}

	#region MethodsForData

	private void AddGoalTo(SimulatorMatchData soccerMatchData, int teamId)
	{
		soccerMatchData.TeamGoals[teamId]++;
	}

	private void SwitchBallPossession(SimulatorMatchData soccerMatchData)
	{
		SwitchBallPossessionFrom(soccerMatchData, soccerMatchData.BallPossession);
	}

	private void SwitchBallPossessionFrom(SimulatorMatchData soccerMatchData, int currentTeamBallPossession)
	{
		if (currentTeamBallPossession == soccerMatchData.Team1)
		{
			soccerMatchData.BallPossession = soccerMatchData.Team2;
		}
		else
		{
			soccerMatchData.BallPossession = soccerMatchData.Team1;
		}
	}

	private void ChangePitch(SimulatorMatchData soccerMatchData, FieldZone pitch)
	{
		soccerMatchData.PitchPosition = pitch;
	}

	/// <summary>
	/// The zone moves one step toward the holder's attacking end. From the opponent's zone it stays
	/// put: Team1 in Team2Zone, or Team2 in Team1Zone.
	/// </summary>
	private void AdvancePitch(SimulatorMatchData soccerMatchData)
	{
		if (soccerMatchData.BallPossession == soccerMatchData.Team1)
		{
			if (soccerMatchData.PitchPosition == FieldZone.Midfield)
			{
				soccerMatchData.PitchPosition = FieldZone.Team2Zone;
			}
			else if (soccerMatchData.PitchPosition == FieldZone.Team1Zone)
			{
				soccerMatchData.PitchPosition = FieldZone.Midfield;
			}
		}
		else
		{
			if (soccerMatchData.PitchPosition == FieldZone.Midfield)
			{
				soccerMatchData.PitchPosition = FieldZone.Team1Zone;
			}
			else if (soccerMatchData.PitchPosition == FieldZone.Team2Zone)
			{
				soccerMatchData.PitchPosition = FieldZone.Midfield;
			}
		}
	}

	private void ChangeField(SimulatorMatchData soccerMatchData)
	{
		// The new kickoff team is always the team that did not kick off last, and it also gets the
		// ball.
		SwitchBallPossessionFrom(soccerMatchData, soccerMatchData.KickoffTeam);
		soccerMatchData.KickoffTeam = soccerMatchData.BallPossession;
		ChangePitch(soccerMatchData, FieldZone.Midfield);
		this.corner = false;
		this.contact = false;
		this.foul = false;
	}

	/// <summary>
	/// Restore the players of buffed teams
	/// </summary>
	/// <param name="actors"> The actors to restore</param>
	private void RestoreTeamSkills(System.Collections.Generic.List<MatchSimulator.Actor> actors)
	{
		// Recurses through nested actors, so players inside teams are restored too.
		for (int i = 0; i < actors.Count; ++i)
		{
			actors[i].ExecuteCommand("restore_skills", null);
			if (actors[i].Actors.Count > 0)
			{
				this.RestoreTeamSkills(actors[i].Actors);
			}
		}
	}

	#endregion
}
