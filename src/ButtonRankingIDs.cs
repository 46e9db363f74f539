/*
 * Stores a ranking identifier in a Unity component and exposes each field of the embedded struct
 * through a property; Reset sets every field back to its default.
 */
using UnityEngine;

public class ButtonRankingIDs : MonoBehaviour {
	public RankingIDs rankID;
	
	public bool isNationalContext {
		get { return rankID.isNationalContext; }
		set { rankID.isNationalContext = value; }
	}
	public int competitionHash {
		get { return rankID.competitionHash; }
		set { rankID.competitionHash = value; }
	}
	public int phaseNum {
		get { return rankID.phaseNum; }
		set { rankID.phaseNum = value; }
	}
	public int groupNum {
		get { return rankID.groupNum; }
		set { rankID.groupNum = value; }
	}
	public bool empty {
		get { return rankID.empty; }
		set { rankID.empty = value; }
	}
	
	/// <summary>
	/// The component is switched off as soon as it wakes, but other code can still read and write
	/// the properties.
	/// </summary>
	void Awake() {
		this.enabled = false;
	}
	
	public void Reset() {
		isNationalContext = false;
		competitionHash = 0;
		phaseNum = 0;
		groupNum = 0;
		empty = false;
	}
	
	/// <summary>
	/// RankingIDs is a struct kept in a field, so each setter changes rankID itself and not a copy
	/// of it.
	/// </summary>
	public struct RankingIDs {
		public bool isNationalContext;
		public int competitionHash;
		public int phaseNum;
		public int groupNum;
		public bool empty;
	}
}
