using UnityEngine;

using UIAnimations;

namespace UIMenu
{
	/// <summary>
	/// In game time edit.
	/// </summary>
	public class InGameSpeedItem : MonoBehaviour
	{
		/// <summary>
		/// Sprite for time action.
		/// </summary>
		[SerializeField] private UISprite spriteTiming;
		
		/// <summary>
		/// Index of the current timing.
		/// </summary>
		private int currentTimingIndex;
		
		/// <summary>
		/// The speed command.
		/// </summary>
		private GameCommand speedCommand;
		
		/// <summary>
		/// The timing values.
		/// </summary>
		private readonly float[] timingValues = {0.11f, 0.055f, 0.5f};
		
		/// <summary>
		/// The sound tag that play every timing change.
		/// </summary>
		private readonly string[] soundsTag = 
		{
			"commSpeed2", // slow
			"commSpeed3", // normal
			"commSpeed1"  // fast
		};
		
		/// <summary>
		/// Array of title.
		/// </summary>
		private readonly string[] spriteNames = { "time_bt_2", "time_bt_3", "time_bt_1" };
		
		/// <summary>
		/// Sets the speed command.
		/// </summary>
		/// <value>The speed command.</value>
		public GameCommand SpeedCommand
		{
			set
			{
				this.speedCommand = value;
			}
		}
		
		private void Awake()
		{
			this.InitializeCurrentTiming();
			this.UpdateUI();
			this.enabled = false;
		}
		
		/// <summary>
		/// Initialize the current timing.
		/// </summary>
		private void InitializeCurrentTiming()
		{
			if (!PlayerPrefs.HasKey("saveTiming"))
			{
				// First run stores the slow value so later loads find a matching entry.
				PlayerPrefs.SetFloat("saveTiming", 0.11f);
				PlayerPrefs.Save();
				this.currentTimingIndex = 0;
			}
			else
			{
				float savedTiming = PlayerPrefs.GetFloat("saveTiming");
				for (int i = 0, size = this.timingValues.Length; i < size; i ++)
				{
					// Exact float comparison works because only values from this array are ever
					// saved; an unmatched value leaves the index at 0.
					if (savedTiming == this.timingValues[i])
					{
						this.currentTimingIndex = i;
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Change timing (button callback).
		/// </summary>
		public void ChangeSpeed()
		{
			this.currentTimingIndex = (currentTimingIndex + 1) % 3;
			// The command runs before saving, so the stored value always matches the last executed
			// speed.
			this.speedCommand.SetProp("set_timing_cmd_prop_time", this.timingValues[currentTimingIndex]);
			this.speedCommand.Execute();
			this.SaveTiminig();
			this.UpdateUI();
			this.PlaySound();
		}
		
		private void PlaySound()
		{
			GameFXManager.Instance.Play(this.soundsTag[currentTimingIndex]);
		}
		
		/// <summary>
		/// Save the timing as the current index.
		/// </summary>
		private void SaveTiminig()
		{
			PlayerPrefs.SetFloat("saveTiming", this.timingValues[currentTimingIndex]);
			PlayerPrefs.Save();
		}
		
		/// <summary>
		/// Update the UI.
		/// </summary>
		private void UpdateUI()
		{
			spriteTiming.spriteName = this.spriteNames[ currentTimingIndex ];
		}
		
		private void OnDestroy()
		{
			this.speedCommand = null;
		}
	}
}
