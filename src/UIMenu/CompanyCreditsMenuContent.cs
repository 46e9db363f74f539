using UnityEngine;

namespace UIMenu
{
    /// <summary>
    /// Credits roll driven by animation events: the title clip, then the team clip, then the next
    /// title or subtitle clip, until the team list runs out.
    /// </summary>
    public class CompanyCreditsMenuContent : IMenuContent
	{	
		#region Editor
		[SerializeField]
		private UILabel				title;
		[SerializeField]
		private UILabel				subTitle;
		[SerializeField]
		private CompanyTeams		companyTeamInfo;
		#endregion
		
		#region Const
		private readonly string titleClipAnimName	 = "CreditsTitleAnim";
		private readonly string subtitleClipAnimName  = "CreditsSubtitleAnim";
		private readonly string teamsClipAnimName	 = "CreditsTeamAnim";
		#endregion
		
		#region Variables
		[SerializeField]
		private Animation	anim;
		
		private int index;
		#endregion

	#region Unity
		
		private bool first = true;
		
	#endregion
		
		#region ContentMethods

		protected override void InternalActivate()
		{
			this.gameObject.SetActive(true);
			StartShowTeam();
		}
		
		protected override void InternalDeactivate()
		{
			this.gameObject.SetActive(false);
		}
		
		protected override void RegisterMenuContentId()
		{
            if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "CompanyCreditsMenuContent";
            }

			this.contentId = this.contentIdName.GetHashCode();
		}
        #endregion

		#region Dealloc
		public override void Dealloc()
		{
			base.Dealloc();
		}
		#endregion
		
	#region SpecificMethods
		
		private void StartShowTeam()
		{
			companyTeamInfo.CleanTeamLabel();
			title.text = string.Empty;
			subTitle.text = string.Empty;
			// Each activation restarts from the first team, and the labels are blanked so the
			// title clip starts from empty text.
			index = 0;
			anim.Play(this.titleClipAnimName);
		}	
		
		private void ShowCurrentTeam()
		{
			companyTeamInfo.ShowTeam(index);
		}

		private void ShowTitle()
		{
			title.text = companyTeamInfo.GetTeamTitle(index);
		}

		private void ShowSubtitle()
		{
			subTitle.text = companyTeamInfo.GetTeamSubTitle(index);
		}
		
	#endregion		
		
	#region Callbacks
		/// <summary>
		/// This method is called when the title animation get completely hidden so we can show another title.
		/// </summary>
		private void OnTitleAnimationDisappear()
		{
			ShowTitle();
			ShowSubtitle();
		}
		
		/// <summary>
		/// This method is called when the subtitle animation get completely hidden so we can show another subtitle.
		/// </summary>
		private void OnSubtitleAnimationDisappear()
		{
			ShowSubtitle();
		}
		
		/// <summary>
		/// This method is called when title animation ends, then enable the team name and play event system animation.
		/// </summary>
		private void OnTitleAnimationFinished()
		{
			ShowCurrentTeam();
			anim.Play(this.teamsClipAnimName);
		}
		
		/// <summary>
		/// This method is called when team name animation ends, then increment the team index and ask to play title animation.
		/// </summary>
		private void OnTeamAnimationFinished()
		{
			// The index is advanced before the check, so after the last team no clip plays and the
			// roll stops.
			if ((++index) < companyTeamInfo.GetSize())
			{
				// When consecutive teams share a title, only the subtitle clip replays and the
				// title stays on screen.
				if (title.text != companyTeamInfo.GetTeamTitle(index))
				{
					//After showing another title we play the team animation and show the team logo
					anim.Play(this.titleClipAnimName);
				}else{
					//We play the subtitle because they are the same (two teams in the same company)
					anim.Play(this.subtitleClipAnimName);
				}
			}
		}
		#endregion
		
		#region TESTS
		/// <summary>
		/// Starts the roll only on its first call; later calls do nothing.
		/// </summary>
		public void TEST_ONLY()
		{
			if(first)
			{
				StartShowTeam();
				first = false;
			}
		}
		#endregion		
	}
}
