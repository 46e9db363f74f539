using UnityEngine;
using UIAnimations;
using RL;
using System;

using UIMenu;
using Utils;

namespace UIMenu
{
	/// <summary>
	/// In game pacing maanger.
	/// </summary>
	public class InGamePacing : MonoBehaviour
	{
		/// <summary>
		/// The sprite pacing.
		/// </summary>
		[SerializeField] private UISprite spritePacing;
		
		/// <summary>
		/// The label pacing.
		/// </summary>
		[SerializeField] private UILabel labelPacing;
		
		[SerializeField] private UISprite spriteBG;
		
		/// <summary>
		/// Index of the current pacing.
		/// </summary>
		private int currentPacingIndex;
		
		/// <summary>
		/// The pacing values.
		/// </summary>
		private readonly float[] pacingValues = {0.7f, 1f, 0.4f};
		
		/// <summary>
		/// The sound tag that play every pacing change.
		/// </summary>
		private readonly string[] soundsTag = {
			"playerSpeed2", // slow
			"playerSpeed3", // normal
			"playerSpeed1"  // fast
		};
		
		/// <summary>
		/// Array of title.
		/// </summary>
		private readonly string[] spriteNames = { "pacing_bt2", "pacing_bt3", "pacing_bt1" };
		
		private void Awake()
		{
			this.InitializeCurrentPacing();
			this.UpdateUI();
			this.enabled = false;
		}
		
		/// <summary>
		/// Initialize the current pacing.
		/// </summary>
		private void InitializeCurrentPacing()
		{
			// Pacing is not persisted, so each load starts on the slow entry.
			this.currentPacingIndex = 0;
			this.UpdateUI();
		}
		
		/// <summary>
		/// Change pacing (button callback).
		/// </summary>
		public void ChangePacing()
		{
			// The modulus 3 must match the length of the three parallel arrays.
			this.currentPacingIndex = (currentPacingIndex + 1) % 3;
			this.UpdateUI();
			this.PlaySound();
		}
		
		/// <summary>
		/// Value of the pacing in float.
		/// </summary>
		public float Value()
		{
			return this.pacingValues[this.currentPacingIndex];
		}
		
		/// <summary>
		/// Update the UI.
		/// </summary>
		private void UpdateUI()
		{
			spritePacing.spriteName = this.spriteNames[ currentPacingIndex ];
		}
		
		private void PlaySound()
		{
			GameFXManager.Instance.Play(this.soundsTag[currentPacingIndex]);
		}
		
		private void OnDestroy()
		{
		}
		
		/// <summary>
		/// Enable this instance.
		/// </summary>
		public void Enable()
		{
			Color white = StaticConf.Game.UIColorPreset.whiteColor;
			this.spriteBG.color = white;
			this.labelPacing.color = white;
			this.spritePacing.color = white;
			
			// Disabling the collider is what blocks taps; the colour only signals the state.
			this.collider.enabled = true;
		}
		
		/// <summary>
		/// Disable this instance.
		/// </summary>
		public void Disable()
		{
			Color lockColor = StaticConf.Game.UIColorPreset.buttonLock;
			this.spriteBG.color = lockColor;
			this.labelPacing.color = lockColor;
			this.spritePacing.color = lockColor;
			
			this.collider.enabled = false;
		}
	}
}
