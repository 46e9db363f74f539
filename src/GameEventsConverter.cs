/*
 * Static lookups that translate GameEvent values into the outcome IDs of
 * MatchSimulator.StaticConf.ID.Outcome, with one table for matches and one for training, plus a
 * parser from an event's name string to the GameEvent value.
 */
using System.Collections.Generic;

public class GameEventsConverter {
    
    private static Dictionary<string, int> gp;

    /// <summary>
    /// Groups events into shared outcomes. Interrupt, Timeout and Kick give no_effect. Receive,
    /// ReceiveStop and Dribbling give advance_pitch. Nine events, from Intercept through Failure,
    /// give change_possession. Each remaining listed event has an outcome of the same name.
    /// </summary>
    public static int GetMatchOutcomeByGameEvent(GameEvent gameEvent) {
        switch(gameEvent) {
            
            case GameEvent.Interrupt:
            case GameEvent.Timeout:
            case GameEvent.Kick: return MatchSimulator.StaticConf.ID.Outcome.no_effect;
            
            case GameEvent.Receive:
            case GameEvent.ReceiveStop:
            case GameEvent.Dribbling: return MatchSimulator.StaticConf.ID.Outcome.advance_pitch;

            case GameEvent.Intercept:
            case GameEvent.InterceptStop:
            case GameEvent.Save:
            case GameEvent.Block:
            case GameEvent.OffSide:
            case GameEvent.OutOfPlay:
            case GameEvent.Tackle:
            case GameEvent.Hit:
            case GameEvent.Failure: return MatchSimulator.StaticConf.ID.Outcome.change_possession;

            case GameEvent.Foul: return MatchSimulator.StaticConf.ID.Outcome.contact;
            
            case GameEvent.YellowCard: return MatchSimulator.StaticConf.ID.Outcome.yellow_card;

            case GameEvent.RedCard: return MatchSimulator.StaticConf.ID.Outcome.red_card;

            case GameEvent.Corner: return MatchSimulator.StaticConf.ID.Outcome.corner;

            case GameEvent.Goal: return MatchSimulator.StaticConf.ID.Outcome.goal;

            case GameEvent.Assist: return MatchSimulator.StaticConf.ID.Outcome.assist;

            case GameEvent.Injury: return MatchSimulator.StaticConf.ID.Outcome.injury;

            case GameEvent.Success: return MatchSimulator.StaticConf.ID.Outcome.success;
        }

        // Unknown and any other unlisted value count as no_effect.
        return MatchSimulator.StaticConf.ID.Outcome.no_effect;
    }

    /// <summary>
    /// Reduces every event to success or failure. Hit is not listed here, so it reaches the default
    /// failure, even though the match table gives it change_possession.
    /// </summary>
    public static int GetTrainingOutcomeByGameEvent(GameEvent gameEvent) {
        switch (gameEvent) {

            case GameEvent.Interrupt:
            case GameEvent.Timeout:
            case GameEvent.Intercept:
            case GameEvent.InterceptStop:
            case GameEvent.Save:
            case GameEvent.Block:
            case GameEvent.Corner:
            case GameEvent.OffSide:
            case GameEvent.OutOfPlay:
            case GameEvent.Foul:
            case GameEvent.Tackle:
            case GameEvent.Kick:
            case GameEvent.YellowCard:
            case GameEvent.RedCard:
            case GameEvent.Injury:
            case GameEvent.Failure: return MatchSimulator.StaticConf.ID.Outcome.failure;
               
            case GameEvent.Receive:
            case GameEvent.ReceiveStop:
            case GameEvent.Goal:
            case GameEvent.Assist:
            case GameEvent.Dribbling:
            case GameEvent.Success: return MatchSimulator.StaticConf.ID.Outcome.success;
        }

        return MatchSimulator.StaticConf.ID.Outcome.failure;
    }

	/// <summary>
	/// Exact, case-sensitive match on the member name: "Goal" gives GameEvent.Goal, while "goal" or
	/// an unlisted name gives Unknown. A null input also gives Unknown.
	/// </summary>
	public static GameEvent GetEventByName(string eventName) {
		switch(eventName) {
			case "Interrupt": return GameEvent.Interrupt;
			case "Timeout": return GameEvent.Timeout;
			case "Receive": return GameEvent.Receive;
			case "ReceiveStop": return GameEvent.ReceiveStop;
			case "Intercept": return GameEvent.Intercept;
			case "InterceptStop": return GameEvent.InterceptStop;
			case "Save": return GameEvent.Save;
			case "Block": return GameEvent.Block;
			case "Corner": return GameEvent.Corner;
			case "OffSide": return GameEvent.OffSide;
			case "OutOfPlay": return GameEvent.OutOfPlay;
			case "Foul": return GameEvent.Foul;
			case "Goal": return GameEvent.Goal;
			case "Assist": return GameEvent.Assist;
			case "Dribbling": return GameEvent.Dribbling;
			case "Tackle": return GameEvent.Tackle;
			case "Kick": return GameEvent.Kick;
			case "YellowCard": return GameEvent.YellowCard;
			case "RedCard": return GameEvent.RedCard;
			case "Injury": return GameEvent.Injury;
			case "Hit": return GameEvent.Hit;
			case "Success": return GameEvent.Success;
			case "Failure": return GameEvent.Failure;
			
			default: return GameEvent.Unknown;
		}
	}
}
