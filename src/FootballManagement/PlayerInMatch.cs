/*
 * Tracks one player's participation in a match: shirt number, macro role, field or bench status,
 * substitution reason, whether they played, and ice spray use. Status changes made after
 * construction go through SendToField, SendToBench or Expel, and each raises OnStatusChanged with
 * the new status. The constructor sets the starting status without raising the event. Ice spray
 * calls write the flag through to the underlying player's effects data, while the two did-use
 * flags stay local to this object.
 */
namespace FootballManagement
{
	public class PlayerInMatch
	{
		//--------------------------------------------------------------------------------
		//--------------------------------------------------------------------------------
		private Player player;
		/// <summary>
		/// Zero means no shirt number yet; AssignShirtNum only writes while it is zero.
		/// </summary>
		private int shirtNum;
		private PlayerMacroRole role;

		//for Ratings
		private PlayerMatchPerformance performance = new PlayerMatchPerformance();
		
		private Match match;
		private PlayerStatusInMatch status;
		private SubstitutionReason substitutionReason;

		/// <summary>
		/// Set true in the constructor for starters and by SendToField when a substitute comes on.
		/// </summary>
		private bool didPlay = false;

		/// <summary>
		/// Captured once in the constructor from the player's effects at convocation time.
		/// </summary>
		private bool didUseIceSprayForConvocation;
		/// <summary>
		/// Set by ApplyIceSpray and never cleared, including by EndOfIceSprayEffect.
		/// </summary>
		private bool didUseIceSprayDuringMatch;

		public event System.Action<PlayerStatusInMatch> OnStatusChanged;

		//--------------------------------------------------------------------------------
		//--------------------------------------------------------------------------------
		public PlayerInMatch (Player player, int shirtNum, PlayerMacroRole role, bool startOnBench)
		{
			this.player = player;
			this.shirtNum = shirtNum;
			this.role = role;
			status = PlayerStatusInMatch.Playing;

			// The constructor raises no event, since no handler can be subscribed yet.
			if (startOnBench) {
				status = PlayerStatusInMatch.BenchedFromStart;
				didPlay = false;
            } else
            {
                status = PlayerStatusInMatch.Playing;
                didPlay = true;
            }

            // Reads player.Data.Effects, so the player and its data must be non-null.
            if (player.Data.Effects.iceSpray)
            {
                didUseIceSprayForConvocation = true;
            } else
            {
                didUseIceSprayForConvocation = false;
			}
			didUseIceSprayDuringMatch = false;
		}

		//--------------------------------------------------------------------------------
		//--------------------------------------------------------------------------------
		public Player Player {
			get {return player;}
		}
		public PlayerStatusInMatch Status
		{
			get { return status; }
			// The setter is private, so outside code can change status only through the methods
			// below.
			private set { status = value; }
		}
		public SubstitutionReason SubstitutionReason
        {
			get { return substitutionReason; }
            set { substitutionReason = value; }
        }
		public int ShirtNum {
			get {return shirtNum;}
		}
		public PlayerMacroRole Role {
			get {return role;}
		}
		public PlayerMatchPerformance Performance {
			get { return performance; }
			set { performance = value; }
		}

		public bool DidPlay {
			get { return didPlay; }
		}
		public bool DidUseIceSprayForConvocation {
			get { return didUseIceSprayForConvocation; }
		}
		public bool DidUseIceSprayDuringMatch {
			get { return didUseIceSprayDuringMatch; }
		}


		//--------------------------------------------------------------------------------
		//--------------------------------------------------------------------------------
		public bool AssignShirtNum(int shirtNum)
		{
			// Example: with shirtNum 0, AssignShirtNum(10) returns true; a later AssignShirtNum(7)
			// returns false and the number stays 10. Assigning 0 leaves the slot assignable.
			if (this.shirtNum == 0)
			{
				this.shirtNum = shirtNum;
				return true;
			}

			return false;
		}

		//--------------------------------------------------------------------------------
		public void SendToField()
		{
			// There is no check on the current status: any status, including Expelled, becomes
			// Playing.
			status = PlayerStatusInMatch.Playing;
			didPlay = true;
			RaiseOnPlayerStatusChanged(status);
		}


		//--------------------------------------------------------------------------------
		public void SendToBench(SubstitutionReason reason = SubstitutionReason.Unknown)
		{
			// didPlay is left unchanged, so a substituted player still counts as having played.
			status = PlayerStatusInMatch.BenchedForSubstitution;
			substitutionReason = reason;
			RaiseOnPlayerStatusChanged(status);
		}

		//--------------------------------------------------------------------------------
		public void Expel()
		{
			status = PlayerStatusInMatch.Expelled;
			RaiseOnPlayerStatusChanged(status);
		}


		/// <summary>
		/// Only BenchedFromStart and Playing are switched; a player benched for substitution or
		/// expelled keeps the status, and no event is raised.
		/// </summary>
		public void SwitchOnBenchOrField()
		{
			if (status == PlayerStatusInMatch.BenchedFromStart)
			{
				SendToField();
			}
			else if (status == PlayerStatusInMatch.Playing)
			{
				SendToBench(SubstitutionReason.Unknown);
			}
		}


		public void ApplyIceSpray()
		{
			// The effects are read, the iceSpray flag is set, and the result is passed back
			// through ApplyData.
			PlayerEffects effs = player.Data.Effects;
			effs.iceSpray = true;
			player.Data.ApplyData(effs);
			didUseIceSprayDuringMatch = true;
		}

		public void EndOfIceSprayEffect()
		{
			// Clears the effect on the player but leaves didUseIceSprayDuringMatch set.
			PlayerEffects effs = player.Data.Effects;
			effs.iceSpray = false;
			player.Data.ApplyData(effs);
		}


		//--------------------------------------------------------------------------------
		//--------------------------------------------------------------------------------
		private void RaiseOnPlayerStatusChanged(PlayerStatusInMatch nStatus)
		{
			// Skipped when nothing is subscribed.
			if (OnStatusChanged != null)
			{
				OnStatusChanged(nStatus);
			}
		}
	}
}
