/*
 * Plays the level-up popup at the end of a match. Awake hides the object, prepares both animations
 * and turns off Update. PlayOneShootAnimation activates the object and fills the gold and skill
 * labels from the main player's last ended match consequences. On the first call per instance, it
 * also starts the level-up animation and its sound. When that animation finishes,
 * OnLevelUpFinished chains the skill animation, but only if some skill was modified.
 */
using UnityEngine;
using System.Collections.Generic;
using UIAnimations;
using UIMenu;
using FootballManagement;
using RL;
using ABM;
using System;

public class InGameLevelupManager : MonoBehaviour {
	
	[SerializeField] private UILabel labelLevelupGold = null;
	[SerializeField] private UILabelLocalized skillName = null;
	[SerializeField] private UILabel skillVal = null;
	[SerializeField] private UIAnimations.UIAnimationManager animationLevelup;
	[SerializeField] private UIAnimations.UIAnimationManager animationSkill;
	
	private bool showSkill;
	
	// Needed because we can't restart the singleton between matches.
	private bool hasInitialize = false;
	
	private bool hasPlayed;
	
	private void Awake()
	{
		this.gameObject.SetActive (false);
		
		this.animationLevelup.Init();
		this.animationSkill.Init();
		this.enabled = false;
	}
	
	private void Init()
	{
		this.gameObject.SetActive (true);
		if (!hasInitialize) {
			EndMatchPlayerConsequences rewards = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
			this.animationLevelup.animationFinishedCallback = OnLevelUpFinished;
			
			SetUpGold(rewards);
			SetUpSkill(rewards);
			
			hasInitialize = false;
		}
	}
	
	private void SetUpGold(EndMatchPlayerConsequences rewards)
	{
		int gold = rewards.newLevelConsequences.goldModifier;
		// Zero or negative gold leaves the label empty; 25 becomes "+25".
		this.labelLevelupGold.text = gold > 0 ? "+" + gold.ToString() : string.Empty;
	}
	
	private void SetUpSkill(EndMatchPlayerConsequences rewards)
	{
		Dictionary<PlayerData.PlayerFootballSkill, int> skillModified = rewards.newLevelConsequences.skillsModified;
		if (skillModified != null && skillModified.Count > 0)
		{
			foreach(PlayerData.PlayerFootballSkill skill in skillModified.Keys)
			{
				// Each pass overwrites the label, so with several modified skills it shows the
				// last key enumerated. The lowercased name is the label key, and the translated
				// text is uppercased.
				this.skillName.text = LanguageLabelManager.Instance().GetText(skill.ToString().ToLower()).ToUpper();
			}
			foreach(int val in skillModified.Values)
			{
				this.skillVal.text = "+"+ val.ToString();
			}
		}
		
		this.showSkill = skillModified != null && skillModified.Count > 0;
	}
	
	public void PlayOneShootAnimation()
	{
		this.Init();
		// Init still runs on every call, but the animation and sound play only once per instance.
		if (!hasPlayed) {
			hasPlayed = true;
			this.animationLevelup.PlayAnimation();
			GameFXManager.Instance.Play ("levelUp");
		}
	}
	
	private void OnLevelUpFinished()
	{
		if (this.showSkill)
		{
			this.animationSkill.PlayAnimation();
		}
	}
}
