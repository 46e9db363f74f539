/*
 * Turns converted match data into a runnable Simulator and answers rule questions asked during
 * play. Every CreateSimulator overload ends in CreateMatchSimulator, which reads its builders from
 * SimulatorConfiguration.Instance, so SimulatorConfiguration.Load must have run first or those
 * builders are null. It builds one team actor per Teams entry, attaches player actors to them,
 * builds a soccer director from the match flags and adds the teams to the simulator. The other
 * static helpers decide when a shootout or extra time ends and whether a team counts as attacking
 * or defending.
 */
using MatchDataConverter;
using UnityEngine;
using System;

namespace MatchSimulator
{
  public class SimulatorTools
  {
    public static Simulator CreateSimulator(FootballMatchData matchData)
    {
      return CreateSimulator(matchData.ID, matchData, null);
    }

    public static Simulator CreateSimulator(FootballMatchData matchData,
                                            SoccerDirectorData.SoccerSpecialRules specialRules)
    {
      return CreateSimulator(matchData.ID, matchData, specialRules);
    }

    public static Simulator CreateSimulator(int simulatorId, FootballMatchData matchData,
                                            SoccerDirectorData.SoccerSpecialRules specialRules)
    {
      return CreateMatchSimulator(simulatorId, matchData, specialRules);
    }

    private static Simulator CreateTrainSimulator(int simulatorId, FootballMatchData matchData)
    {
      ActorBuilder actorBuilder = SimulatorConfiguration.Instance.SimulatorActorBuilder;
      DirectorBuilder directorBuilder = SimulatorConfiguration.Instance.SimulatorDirectorBuilder;

      //Build train team
      FootballTeamData teamData = matchData.GetLocalHumanTeam();
      SimulatorTeamData teamInfo = new SimulatorTeamData();
      teamInfo.ID = teamData.ID;
      teamInfo.Name = teamData.Name;
      teamInfo.Attack = teamData.Skill.Attack;
      teamInfo.Defence = teamData.Skill.Defense;
      teamInfo.Midfield = teamData.Skill.Midfield;
      Actor team = actorBuilder.Build(teamInfo.ID, StaticConf.ID.Actor.empty_train_team, teamInfo);

      //Build human player
      FootballPlayerData playerData = matchData.GetLocalHumanPlayer();
      SimulatorPlayerData playerInfo = new SimulatorPlayerData();
      playerInfo.ID = playerData.ID;
      playerInfo.Name = playerData.Name + " " + playerData.Surname;
      playerInfo.Flags = (int)PlayerFlags.Human;
      playerInfo.TeamRelation = playerData.TeamRelation;
      playerInfo.InjuryBonus = playerData.InjuryBonus;

      Actor player = actorBuilder.Build(playerInfo.ID, StaticConf.ID.Actor.human_training_player, playerInfo);

      team.AddActor(player);

      //Build director
      TrainingDirectorData directorData = new TrainingDirectorData();
      Director director = directorBuilder.Build(StaticConf.ID.Director.training_director, directorData);

      //Build simulator and return
      Simulator simulator = new Simulator(simulatorId, director);
      simulator.AddActor(team);

      return simulator;
    }

    private static Simulator CreateMatchSimulator(int simulatorId, FootballMatchData matchData,
                                                  SoccerDirectorData.SoccerSpecialRules specialRules)
    {
      ActorBuilder actorBuilder = SimulatorConfiguration.Instance.SimulatorActorBuilder;
      DirectorBuilder directorBuilder = SimulatorConfiguration.Instance.SimulatorDirectorBuilder;

      // The array index matches the matchData.Teams index; the second loop relies on this to
      // attach players to the right team actor, and it fixes the order in which teams are added to
      // the simulator.
      Actor[] teamActors = new Actor[matchData.Teams.Length];

      //Create team actors
      for (int i = 0; i < matchData.Teams.Length; ++i)
      {
        FootballTeamData teamData = matchData.Teams[i];
        SimulatorTeamData teamInfo = new SimulatorTeamData();

        teamInfo.ID = teamData.ID;
        teamInfo.Name = teamData.Name;
        // Scales each skill by 1 + 0.05 * (1 - i), giving 1.05 at index 0, 1.0 at index 1 and 0.95
        // for a third entry, then caps the result at 20. Example: attack 18 at index 0 gives 18.9,
        // while attack 20 at index 0 gives 21, which is capped to 20.
        teamInfo.Attack = Mathf.Min(teamData.Skill.Attack * (1f + 0.05f * (1 - i)), 20);
        teamInfo.Defence = Mathf.Min(teamData.Skill.Defense * (1f + 0.05f * (1 - i)), 20);
        teamInfo.Midfield = Mathf.Min(teamData.Skill.Midfield * (1f + 0.05f * (1 - i)), 20);

        // The team data ID becomes the actor's instance id and empty_team names the configuration
        // to build; players are attached only after every team actor exists.
        Actor teamActor = actorBuilder.Build(teamData.ID, StaticConf.ID.Actor.empty_team, teamInfo);
        teamActors[i] = teamActor;
      }

      //Create human player actors
      for (int i = 0; i < matchData.Teams.Length; ++i)
      {
        FootballTeamData teamData = matchData.Teams[i];

        if (teamData.HasHumanPlayers)
        {
          for (int j = 0; j < teamData.Players.Count; ++j)
          {
            FootballPlayerData playerData = teamData.Players[j];

            // Only LocalHuman and RemoteHuman entries become actors, one actor each, and the list
            // is scanned only when the team reports HasHumanPlayers.
            if (playerData.Type == FootballPlayerType.LocalHuman ||
                playerData.Type == FootballPlayerType.RemoteHuman)
            {
              SimulatorPlayerData playerInfo = new SimulatorPlayerData();
              playerInfo.ID = playerData.ID;
              playerInfo.Name = playerData.Name + " " + playerData.Surname;
              playerInfo.Flags = (int)PlayerFlags.Human;
              playerInfo.TeamRelation = playerData.TeamRelation;
              playerInfo.InjuryBonus = playerData.InjuryBonus;
              Actor humanPlayer = actorBuilder.Build(playerInfo.ID, StaticConf.ID.Actor.human_player, playerInfo);

              teamActors[i].AddActor(humanPlayer);
            }
          }
        }

        //Create CPU player actor
        if (teamData.HasCpuPlayers)
        {
          SimulatorPlayerData playerInfo = new SimulatorPlayerData();
          // Adding the same fixed hash of "_cpu" to each team ID gives teams with different IDs
          // different CPU actor ids.
          playerInfo.ID = teamData.ID + ("_cpu").GetHashCode();
          playerInfo.Flags = (int)PlayerFlags.Cpu;

          Actor cpuPlayer = actorBuilder.Build(playerInfo.ID, StaticConf.ID.Actor.cpu_player, playerInfo);
          teamActors[i].AddActor(cpuPlayer);
        }
      }

      //Create director
      SoccerDirectorData directorData = new SoccerDirectorData(specialRules);
      // Overtime, penalty flags and first-leg goals are taken through HomeTeamIndex and
      // AwayTeamIndex, not loop order, so they follow the home/away mapping whatever order Teams
      // has.
      directorData.Overtime = matchData.HasOverTime;
      directorData.Penalties = matchData.HasPenalties;
      directorData.firstLegHomeTeamGoals = matchData.Teams[matchData.HomeTeamIndex].FirstLegGoals;
      directorData.firstLegAwayTeamGoals = matchData.Teams[matchData.AwayTeamIndex].FirstLegGoals;
      Director director = directorBuilder.Build(StaticConf.ID.Director.soccer_director, directorData);

      //Build simulator and return
      Simulator simulator = new Simulator(simulatorId, director);

      for (int i = 0; i < teamActors.Length; ++i)
      {
        simulator.AddActor(teamActors[i]);
      }

      return simulator;
    }

    public static AutoSimulator CreateAutoSimulator(FootballMatchData matchData)
    {
      return new AutoSimulator(matchData);
    }

    /// <summary>
    /// Returns true only when the shootout is decided; with level penalty goals it always returns
    /// false. The team with fewer penalty goals is the trailing one, and its count of recorded
    /// results is taken as its kicks so far.
    /// </summary>
    public static bool FinalPenaltiesFinished(SimulatorMatchData matchData)
    {
      int diff = Mathf.Abs(matchData.PenaltiesData.TeamPenaltiesGoal[matchData.Team1] -
                           matchData.PenaltiesData.TeamPenaltiesGoal[matchData.Team2]);
      if (diff > 0)
      {
        int losingTeamIndex;
        losingTeamIndex = matchData.PenaltiesData.TeamPenaltiesGoal[matchData.Team1] <
                          matchData.PenaltiesData.TeamPenaltiesGoal[matchData.Team2]
                            ? matchData.Team1
                            : matchData.Team2;
        if (matchData.PenaltiesData.KickedPenalties <= 10)
        {
          // Within the first 10 kicks the trailing team cannot catch up once the gap exceeds its
          // kicks left out of 5. Example: Team1 has 3 goals from 4 kicks and Team2 has 1 from 4,
          // so the gap is 2 and Team2 has 5 - 4 = 1 left; 2 > 1, so it is finished.
          if (diff > (5 - matchData.PenaltiesData.TeamPenaltiesResults[losingTeamIndex].Count))
          {
            return true;
          }
        }
        else
        {
          // Beyond 10 kicks any gap ends the shootout, but only after an even number of kicks.
          if (matchData.PenaltiesData.KickedPenalties % 2 == 0)
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// The three alternatives are joined by ||, and &amp;&amp; binds tighter. A value of -2 in
    /// firstLegHomeTeamGoals returns true at once. Any other value except -1 returns false only
    /// when both second-leg goals equal the first-leg goals in the same positions: first leg 2-1
    /// and second leg 2-1 gives false. With -1 it returns false only on a level second leg: 1-1
    /// gives false, 2-1 gives true.
    /// </summary>
    public static bool ExtraTimeFinished(int firstLegHomeTeamGoals,
                                         int firstLegAwayTeamGoals,
                                         int secondLegHomeTeamGoals,
                                         int secondLegAwayTeamGoals)
    {
      return
        // If its first leg
        firstLegHomeTeamGoals == -2 ||
        // If first leg and second leg goals are the same we need extra-time
        firstLegHomeTeamGoals != -1 &&
        !(secondLegHomeTeamGoals == firstLegHomeTeamGoals &&
          secondLegAwayTeamGoals == firstLegAwayTeamGoals) ||
        // With a first leg marker of -1, extra time is only needed on a tie
        firstLegHomeTeamGoals == -1 &&
        secondLegHomeTeamGoals != secondLegAwayTeamGoals;
    }

    /// <summary>
    /// Passes the current score as the second leg, with Team1 as home and Team2 as away.
    /// </summary>
    public static bool ExtraTimeFinished(int firstLegHomeTeamGoals, int firstLegAwayTeamGoals, SimulatorMatchData matchData)
    {
      return ExtraTimeFinished(firstLegHomeTeamGoals, firstLegAwayTeamGoals,
                               matchData.TeamGoals[matchData.Team1], matchData.TeamGoals[matchData.Team2]);
    }

    public static bool ExtraTimeNeeded(int firstLegHomeTeamGoals, int firstLegAwayTeamGoals,
                                       SimulatorMatchData matchData)
    {
      return !ExtraTimeFinished(firstLegHomeTeamGoals, firstLegAwayTeamGoals, matchData);
    }

    /// <summary>
    /// True only for the team holding the ball while the pitch zone is that same team's zone: Team1
    /// with the ball in Team1Zone is attacking, but Team1 with the ball in Team2Zone or Midfield is
    /// not.
    /// </summary>
    public static bool TeamIsAttacking(int teamId, int team1Id, int team2Id,
                                       int ballPossesionTeam, FieldZone pitchPosition)
    {
      if ((ballPossesionTeam == team1Id) && (pitchPosition == FieldZone.Team1Zone) && (teamId == team1Id))
      {
        return true;
      }

      if ((ballPossesionTeam == team2Id) && (pitchPosition == FieldZone.Team2Zone) && (teamId == team2Id))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Example: Team2 without the ball in Team1Zone is defending, and so is Team1 holding the ball
    /// in Team2Zone; in Midfield neither team is defending.
    /// </summary>
    public static bool TeamIsDefending(int teamId, int team1Id, int team2Id,
                                       int ballPossesionTeam, FieldZone pitchPosition)
    {
      //A team is defending if its not attacking and there is not a combat in progress
      if (!TeamIsAttacking(teamId, team1Id, team2Id, ballPossesionTeam, pitchPosition) &&
          pitchPosition != FieldZone.Midfield)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Both casts throw InvalidCastException unless the simulator holds SimulatorMatchData and
    /// SoccerDirectorData.
    /// </summary>
    public static void ForceMatchEnd(Simulator simulator)
    {
      int playedActions = ((SimulatorMatchData)simulator.MatchData).PlayedActionsCount;
      //This should force soccer/handball director to end the match -> play result played action
      ((SoccerDirectorData)simulator.DirectorData).SpecialRules.maxActionToPlay = playedActions;
    }
  }
}
