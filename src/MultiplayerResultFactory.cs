/*
 * Instantiates the result prefab that matches a match type. Any value outside the two enum members
 * falls back to the regular-match prefab, and the new object is returned to the caller without a
 * parent.
 */
using UnityEngine;

public class MultiplayerResultFactory : MonoBehaviour
{
	public enum MatchResultEnum : int
	{
		REGULAR_MATCH = 0,
		PENALTY_KICK = 1,
	}

	[SerializeField]
	private GameObject m_resultRegularMatchPrefab = null;

	[SerializeField]
	private GameObject m_resultPenaltyKickPrefab = null;

	public GameObject Create(MatchResultEnum i_matchType)
	{
		switch (i_matchType)
		{
			case MatchResultEnum.REGULAR_MATCH:
				return Instantiate(m_resultRegularMatchPrefab) as GameObject;

			case MatchResultEnum.PENALTY_KICK:
				return Instantiate(m_resultPenaltyKickPrefab) as GameObject;

			default:
				return Instantiate(m_resultRegularMatchPrefab) as GameObject;
		}
	}
}
