/*
 * Wraps one contract of a player. The contract's values live in the player's data and are looked
 * up by contract id on every access. This object adds the resolved contractor references and a
 * convocation streak. Contractor and AdditionalContractor stay null until InitReferences runs
 * after construction. Each setter and modifier forwards to the matching player-data call with this
 * contract's id.
 */
using UnityEngine;

using PlayerContractDataInfo = FootballManagement.PlayerContractData.PlayerContractDataInfo;

namespace FootballManagement
{
	public class PlayerContract
	{
		public enum ContractChangeType
		{
			NewAutoSigned,
			NewInNegotiation,
			Signed,
			Rejected,
			Renewed,
			FullfilledAndExpired,
			FailedAndExpired,
		}
		private Player player;
		private Contractor contractor;
		private Contractor additionalContractor;
		public readonly string id;
		/// <summary>
		/// Counts convocations in a row. It is kept only on this object and is not part of the
		/// contract data.
		/// </summary>
		private int numConsecutiveConvocations = 0;

		public PlayerContract(PlayerContractDataInfo data, Player player)
		{
			// Only the player and id are stored here; both contractor fields are resolved later by
			// InitReferences.
			this.player = player;
			this.id = data.id;
		}

		public int NumConsecutiveConvocations { get { return numConsecutiveConvocations; } }

		/// <summary>
		/// Looked up afresh on each read, so it reflects values changed through the setters below.
		/// </summary>
		public PlayerContractDataInfo Data { get { return player.Data.GetContractById(id).Value; } }
		public Player Player { get { return player; } }
		/// <summary>
		/// Cast to Team, since InitReferences stores only a team in this field.
		/// </summary>
		public Team Contractor { get { return (Team)contractor; } }
		public Contractor AdditionalContractor { get { return additionalContractor; } }

		public void InitReferences(Player myPlayer)
		{
			DataScopeTracker tracker = DataScopeTracker.Instance;
			// Loads all national teams before any contractor id is looked up.
			tracker.LoadAllNationals();

			// Read through the player given to the constructor, before the field is replaced with
			// myPlayer below.
			PlayerContractDataInfo contractDataInfo = player.Data.GetContractById(id).Value;

			ManagementDataManager manager = ManagementDataManager.GetInstance();
			player = myPlayer;
			Team contractorTeam = manager.GetTeamById(
				contractDataInfo.contractorId, TeamNotFoundReaction.GenerateTemporary);
			if(contractorTeam == null)
			{
				Debug.Log("Can't find team id '" + contractDataInfo.contractorId + "'");
			}
			contractor = contractorTeam;

			// A country id of 0 means there is no additional contractor, and the field keeps its
			// current value.
			if(contractDataInfo.additionalContractorId.countryId != 0)
			{
				additionalContractor = manager.GetTeamById(
					contractDataInfo.additionalContractorId, TeamNotFoundReaction.GenerateTemporary);
			}
		}

		public void SetMatchMoney(int money)
		{
			// Values are written into the player's data under this contract id, so this object
			// holds no copy of them.
			Player.Data.SetTeamContractMatchMoney(id, money);
		}

		public void SetManOfTheMatchMoney(int money)
		{
			Player.Data.SetTeamContractManOfTheMatchMoney(id, money);
		}

		public void SetGoalMoney(int money)
		{
			Player.Data.SetTeamContractGoalMoney(id, money);
		}

		public void SetAssistMoney(int money)
		{
			Player.Data.SetTeamContractAssistMoney(id, money);
		}

		public void ModifyCoachRelation(float modifier)
		{
			Player.Data.ModifyTeamContractCoachRelation(id, modifier);
		}

		public void ModifyTeamRelation(float modifier)
		{
			Player.Data.ModifyTeamContractTeamRelation(id, modifier);
		}

		public void ModifyFansRelation(float modifier)
		{
			Player.Data.ModifyTeamContractFansRelation(id, modifier);
		}
		
		public void SetPhase(ContractPhase phase, 
			PlayerData.SetContractPhaseEventMode eventMode = PlayerData.SetContractPhaseEventMode.SendImmediately)
		{
			Player.Data.SetContractPhase(id, phase, eventMode);
		}

		public void Renew()
		{
			Player.Data.RenewTeamContract(id);
		}

		public void Convocated()
		{
			numConsecutiveConvocations += 1;
		}

		public void NotConvocated()
		{
			// Any missed convocation resets the streak to zero.
			numConsecutiveConvocations = 0;
		}

		public void SetRenegotiable()
		{
			Player.Data.SetContractRenegotiable(id);
		}

		public void SetNotRenegotiable()
		{
			Player.Data.SetContractNotRenegotiable(id);
		}
	}
}
