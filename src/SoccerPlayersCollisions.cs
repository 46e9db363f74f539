/*
 * Keeps a static list of players and pushes overlapping ones apart. All rig-root positions are
 * resolved together in one round, and each player then reads its own offset from that result.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoccerPlayersCollisions {
	public static List<SoccerPlayerAnimation> players = new List<SoccerPlayerAnimation> ();

	public static void AddPlayer (SoccerPlayerAnimation spa) {
		players.Add (spa);
	}

	public static void RemovePlayer (SoccerPlayerAnimation spa) {
		players.Remove (spa);
	}

	private static Vector3 [] playersPos;
	/// <summary>
	/// Returns the offset to add to spa's rig root. players must be non-empty. Positions are worked
	/// out when spa is players[0], or the list has changed size, and reused by the other players.
	/// </summary>
	public static Vector3 Update (SoccerPlayerAnimation spa) {
		if (spa == players [0] || playersPos == null || playersPos.Length != players.Count) {
			playersPos = new Vector3 [players.Count];

			for (int i = 0; i < players.Count; i++) {
				playersPos [i] = players [i].pathFinder.animationQueue.rigRoot.position;
			}

			// A single pass over all pairs, so later pairs use positions that earlier pairs have
			// already moved.
			for (int i = 0; i < players.Count - 1; i++) {
				for (int j = i + 1; j < players.Count; j++) {
					// Two players whose rig roots are closer than 0.8 overlap. For example, at 0.5
					// apart the overlap is 0.3, so each moves 0.15 away from the other, or the
					// movable one moves the full 0.3 when the other is catching.
					float radius = 0.4f;
					float diff = Vector3.Magnitude (playersPos [i] - playersPos [j]);

					if (diff < radius * 2) {
						float remaining = radius * 2 - diff;
						Vector3 dir = playersPos [i] - playersPos [j];
						// Distance is measured in 3D, but the push is horizontal only.
						dir.y = 0;
						dir = dir.normalized;
						float iRemSca = 0.5f;
						float jRemSca = 0.5f;
						if (NonMovableCondition (players [i]) && NonMovableCondition (players [j])) {
							iRemSca = 0.5f; jRemSca = 0.5f;
						} else
						if (NonMovableCondition (players [i])) {
							jRemSca = 1f; iRemSca = 0f;
						} else
						if (NonMovableCondition (players [j])) {
							jRemSca = 0f; iRemSca = 1f;
						}
						playersPos [i] += dir * remaining * iRemSca;
						playersPos [j] -= dir * remaining * jRemSca;
					}
				}
			}
		}

		for (int i = 0; i < players.Count; i++) {
			if (players [i] == spa) {
				return playersPos [i] - spa.pathFinder.animationQueue.rigRoot.position;
			}
		}

		// A player that is not in the list gets no offset.
		return Vector3.zero;
	}

	/// <summary>
	/// Only a player performing CATCH is treated as fixed in place.
	/// </summary>
	static bool NonMovableCondition (SoccerPlayerAnimation spa) {
		return spa.currentAction == SoccerPlayerAnimation.Action.CATCH ? true : false;
	}
}
