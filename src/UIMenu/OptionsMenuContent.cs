/*
 * Lets the player set a master volume and mute, plus volume and mute for music, game effects and
 * stadium sound, and toggle vibration. On initialization the master settings and vibration are
 * read from PlayerPrefs, and every control is set from the live audio state. Each control's change
 * handler applies its value at once, and deactivation writes all settings back to PlayerPrefs. A
 * checked mute box means muted, and the master mute hides the other audio controls.
 */
using UnityEngine;

namespace UIMenu
{
    public class OptionsMenuContent : IMenuContent
    {
        [SerializeField]
        private UIToggle VibrationCheckbox = null;

        [SerializeField]
        private UIToggle MainCheckbox = null;

        [SerializeField]
        private UIToggle MusicCheckbox = null;

        [SerializeField]
        private UIToggle GameFXCheckbox = null;

        [SerializeField]
        private UIToggle StadiumCheckbox = null;

        [SerializeField]
        private UISlider MainVolume = null;

        [SerializeField]
        private UISlider MusicVolume = null;

        [SerializeField]
        private UISlider GameFXVolume = null;
        
        [SerializeField]
        private UISlider StadiumVolume = null;

		/// <summary>
		/// Vibration is stored as 1 for enabled and 0 for disabled, the opposite of the mute keys,
		/// which store 0 when muted.
		/// </summary>
		private static readonly string VibrationPPref = "Vibration";
    
        protected override void InternalInitialize()
        {
            InitValues();
        }

        private void InitValues()
        {
            AudioListener.volume = PlayerPrefs.GetFloat("MainVolume", 0.5f);
            // A missing key defaults to 1, meaning not muted; any other stored value pauses the
            // listener. This matches SavePlayerPrefs, which writes 0 when the box is checked.
            AudioListener.pause = PlayerPrefs.GetInt("MainMuted", 1) != 1;
            MainVolume.value = AudioListener.volume;
            MainCheckbox.value = AudioListener.pause;
            // The three sub-channels read their current volume and mute state from their own audio
            // sources, not from PlayerPrefs.
            MusicVolume.value = MusicAudioSource.Volume;
            MusicCheckbox.value = MusicAudioSource.MuteState;
            GameFXVolume.value = GameFXAudioSource.Volume;
            GameFXCheckbox.value = GameFXAudioSource.MuteState;
            StadiumVolume.value = StadiumAudioSource.Volume;
            StadiumCheckbox.value = StadiumAudioSource.MuteState;

			// Defaults to enabled when the key is missing; any nonzero value counts as enabled.
			Vibration.enabled = PlayerPrefs.GetInt(VibrationPPref,1) == 0 ? false : true;
			VibrationCheckbox.value = Vibration.enabled;
        }

        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
        }
        
        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
            // Settings are written only here, after the menu is hidden. Changes made by the
            // handlers take effect at once but are stored only at this point.
            SavePlayerPrefs();
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "OptionsMenuContent";
            }
            contentId = contentIdName.GetHashCode();
        }

        public override void Dealloc()
        {
            base.Dealloc();
        }

        protected override void InternalUnLoadTexture()
        {
			AtlasLoader.UnloadContent("OptionsMenuContent");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("OptionsMenuContent", OnTextureLoadRequestCompleted);
        }

        #region  //ㅡㅡㅡㅡㅡㅡ methods ㅡㅡㅡㅡㅡㅡØ
        private void SavePlayerPrefs()
        {
            //Save variable into PlayerPrefs
            PlayerPrefs.SetInt("MainMuted", (MainCheckbox.value) ? 0 : 1);
            PlayerPrefs.SetFloat("MainVolume", MainVolume.value);
            PlayerPrefs.SetInt("MusicMuted", (MusicCheckbox.value) ? 0 : 1);
            // The sub-channel volumes are saved from the audio sources, which the volume handlers
            // keep in step with the sliders.
            PlayerPrefs.SetFloat("MusicVolume", MusicAudioSource.Volume);
            PlayerPrefs.SetInt("GameFxMuted", (GameFXCheckbox.value) ? 0 : 1);
            PlayerPrefs.SetFloat("GameFxVolume", GameFXAudioSource.Volume);
            PlayerPrefs.SetInt("StadiumMuted", (StadiumCheckbox.value) ? 0 : 1);
            PlayerPrefs.SetFloat("StadiumVolume", StadiumAudioSource.Volume);
			PlayerPrefs.SetInt(VibrationPPref, (VibrationCheckbox.value) ? 1 : 0);
        }
        #endregion

        #region  //ㅡㅡㅡㅡㅡㅡ events ㅡㅡㅡㅡㅡㅡØ
        public void OnMainVolumeChanged()
        {
            AudioListener.volume = MainVolume.value;
        }

        public void OnMusicVolumeChanged()
        {
            MusicAudioSource.Volume = MusicVolume.value;
        }

        public void OnGameFXVolumeChanged()
        {
            GameFXAudioSource.Volume = GameFXVolume.value;
        }
        
        public void OnStadiumVolumeChanged()
        {
            StadiumAudioSource.Volume = StadiumVolume.value;
        }

        public void OnMainMuteChanged()
        {
            // Master mute hides the master slider and the three sub mute boxes. Each sub slider is
            // shown only when neither the master box nor its own box is muted; for example, master
            // unmuted and music muted hides only the music slider.
            MainVolume.gameObject.SetActive(!MainCheckbox.value);
            AudioListener.pause = MainCheckbox.value;
            
            MusicCheckbox.gameObject.SetActive(!MainCheckbox.value);
            MusicVolume.gameObject.SetActive(!MainCheckbox.value && !MusicCheckbox.value);
            GameFXCheckbox.gameObject.SetActive(!MainCheckbox.value);
            GameFXVolume.gameObject.SetActive(!MainCheckbox.value && !GameFXCheckbox.value);
            StadiumCheckbox.gameObject.SetActive(!MainCheckbox.value);
            StadiumVolume.gameObject.SetActive(!MainCheckbox.value && !StadiumCheckbox.value);
        }

        public void OnMusicMuteChanged()
        {
            // Visibility is recomputed with the master state too, so unmuting music while the
            // master is muted keeps the slider hidden.
            MusicVolume.gameObject.SetActive(!MainCheckbox.value && !MusicCheckbox.value);
            MusicAudioSource.MuteState = MusicCheckbox.value;
        }

        public void OnGameFXMuteChanged()
        {
            GameFXVolume.gameObject.SetActive(!MainCheckbox.value && !GameFXCheckbox.value);
            GameFXAudioSource.MuteState = GameFXCheckbox.value;
        }
        
        public void OnStadiumMuteChanged()
        {
            StadiumVolume.gameObject.SetActive(!MainCheckbox.value && !StadiumCheckbox.value);
            StadiumAudioSource.MuteState = StadiumCheckbox.value;
        }
		
		public void OnVibrationEnableStateChanged()
		{
			Vibration.enabled = VibrationCheckbox.value;
		}
        #endregion
    }
}
