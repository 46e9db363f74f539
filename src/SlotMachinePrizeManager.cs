/*
 * Holds the configured prize list with indexed access and lookups by hash code. Init generates
 * each prize's hash code and must run before those lookups.
 */
using UnityEngine;

public class SlotMachinePrizeManager : ScriptableObject {

	[SerializeField]
	private SlotMachinePrize[] prizes = null;

	private bool initialized = false;

	public void Init(){
		this.initialized = true;
		foreach(SlotMachinePrize prize in prizes){
			prize.GenerateHashCode();
		}
	}

	public SlotMachinePrize this[int index]{
		get{ return this.prizes[index]; }
		set{ this.prizes[index] = value; }
	}

	public int GetPrizesAmount(){
		return this.prizes.Length;
	}

	/// <summary>
	/// Scans the prizes in order and returns the first one whose hash matches, or null when none
	/// does.
	/// </summary>
	public SlotMachinePrize GetPrizeByHashCode(int hashcode){
		SlotMachinePrize prizeFinded = null;
		foreach(SlotMachinePrize prize in prizes){
			if(prize.HashCode == hashcode){
				prizeFinded = prize;
				break;
			}
		}
		return prizeFinded;
	}

	public SlotMachinePrize GetPrizeById(string identifier){
		return this.GetPrizeByHashCode(identifier.GetHashCode());
	}
}
