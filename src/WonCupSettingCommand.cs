/*
 * Builds the won-cup celebration scene from WonCupSettingParam. Mate selectors are hidden and the
 * active teammates are animated, and the goalkeeper teammate is animated too when a clip is given.
 * The player is placed and animated, with the cup in hand when a prefab is set, and the particles
 * are spawned. The camera takes the pose of the object with the Goalkeeper ID and plays the camera
 * clip, and then the scene effects are applied. The command ends from AnimationFinishedCBK, which
 * is hooked only when a camera clip is set. The cup and particle instances are stored back on the
 * param, where WonCupEndCommand finds and destroys them.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;

/// <summary>
/// Won cup setting command.
/// </summary>
public class WonCupSettingCommand : BaseCommand
{
    /// <summary>
    /// The hash of this name selects the effect parameters applied in ConfigureEffect.
    /// </summary>
    private const string wonCupEffect = "WonCupEffect";

		/// <summary>
		///  Creates the new instance for Won cup setting command.
		/// </summary>
        public static WonCupSettingCommand Create()
        {
            return WonCupSettingCommand.CreateInstance<WonCupSettingCommand>();
        }
	
		/// <summary>
		/// Execute the specified parameters and use this in local context.
		/// </summary>
        protected override void Execute_pv()
        {
            WonCupSettingParam param = (WonCupSettingParam)parameters;

            // Mates are set up first. ConfigureEffect runs last, after the camera's optional scene
            // effect has been applied.
            ConfigureMates();
            // The keeper is animated only when a keeper clip is supplied.
            if (param.wonCupSceneSettings.keeperAnimation != null)
                SetKeeperAnimation(param.wonCupSceneSettings.keeperAnimation);
            
            ConfigurePlayer();
            ConfigureParticles();
            ConfigureCamera();
            ConfigureEffect();   
        }
	
		/// <summary>
		/// Configures the effect.
		/// </summary>
        private void ConfigureEffect()
        {
            SceneEffectsComponent sceneEffectsComponent = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects);
            sceneEffectsComponent.Selected.SetParamsForEffects(wonCupEffect.GetHashCode());
        }
	
		/// <summary>
		/// Interrupt the specified.
		/// </summary>
        protected override void Interrupt_pv()
        {
            base.Interrupt_pv();
        }
	
		/// <summary>
		/// Configure the special camera animation after Won Cup for this match.
		/// </summary>
        private void ConfigureCamera()
        {
            // The camera copies the position and rotation of the object with ID Goalkeeper, and
            // that object is then hidden. The near and far clip planes become 0.01 and 800.
            GameObject keep = MatchResourcesManager.Instance.GetObjectByID("Goalkeeper");
            Camera.main.nearClipPlane = 0.01f;
            Camera.main.farClipPlane = 800.0f;
            Transform cameraTrans = Camera.main.transform;
            cameraTrans.position = keep.transform.position;
            cameraTrans.rotation = keep.transform.rotation;
            keep.SetActive(false);
            MatchResourcesManager.Instance.ReleaseObject(keep);
            WonCupSettingParam param = (WonCupSettingParam)parameters;
            // Only this path hooks the finish callback that ends the command.
            if (param.wonCupSceneSettings.cameraAnim != null)
                SetMainCameraAnimation(param.wonCupSceneSettings.cameraAnim);
            
            // The scene effect from the settings is applied only when the performance settings
            // allow post effects.
            if (PerformanceManager.PostEffects)
            {
                SceneEffectsComponent sceneEffectsComponent = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects);
                sceneEffectsComponent.Selected.SetParamsForEffects(param.wonCupSceneSettings.sceneEffectID.GetHashCode());
            }
            
        }

		/// <summary>
		/// Sets the special main camera animation for this match won cup.
		/// </summary>
		/// <param name="nAnim">The animation that will use.</param>
		/// <param name="nPlayAutomatically">This value will execute the animation inmediately.</param>
        private void SetMainCameraAnimation(AnimationClip nAnim, bool nPlayAutomatically = true)
        {
            Animation cameraAnimation = Camera.main.GetComponent<Animation>();
            // ClampForever holds the clip's last frame after it ends instead of looping or
            // resetting.
            Camera.main.fieldOfView = 60.0f;
            nAnim.wrapMode = WrapMode.ClampForever;
            cameraAnimation.AddClip(nAnim, nAnim.name);
            cameraAnimation.clip = nAnim;
            cameraAnimation.enabled = true;
            // A NotifyAnimationFinished is expected to be on the main camera already. Its callback
            // ends this command through AnimationFinishedCBK.
            NotifyAnimationFinished notifyAnimEnd = Camera.main.gameObject.GetComponent<NotifyAnimationFinished>();
            notifyAnimEnd.CALLBACK = AnimationFinishedCBK;
            if (nPlayAutomatically)
                cameraAnimation.Play();
        }

		/// <summary>
		/// Configures the mates.
		/// </summary>
        private void ConfigureMates()
        {
            WonCupSettingParam param = (WonCupSettingParam)parameters;
            SetSelectorsActiveState(false);
            SetMatesAnimations(param.wonCupSceneSettings.mateAnimations);
        }

		/// <summary>
		/// Sets the mates animations.
		/// </summary>
		/// <param name="nMatesAnim">The animations to use for the mates.</param>
		/// <param name="nPlayAutomatically">This value will execute the animation inmediately.</param>
        private void SetMatesAnimations(AnimationClip[] nMatesAnim, bool nPlayAutomatically = true)
        {
			// Active teammates are paired with clips and wrap modes by index, so nMatesAnim and
			// mateWrapMode need at least as many entries as there are active teammates.
			// WonCupEndCommand removes the clips in the same order.
			List<GameObject> matesGo = MatchResourcesManager.Instance.GetActiveObjectsByTag("Teammate");
            WonCupSettingParam param = (WonCupSettingParam)parameters;
            for (int i = 0; i < matesGo.Count; i++)
            {
                PlayerRenderersCtrl playerRenderersCtrl = matesGo[i].GetComponent<PlayerRenderersCtrl>();
                playerRenderersCtrl.SetVisible(true);
                playerRenderersCtrl.SetSkinned(true);
                // The wrap mode is set on the clip itself before it is added to the teammate's
                // Animation.
                nMatesAnim[i].wrapMode = param.wonCupSceneSettings.mateWrapMode[i];
                Animation playerAnimation = matesGo[i].GetComponent<Animation>();
                playerAnimation.AddClip(nMatesAnim[i], nMatesAnim[i].name);
                playerAnimation.clip = nMatesAnim[i];
                if (nPlayAutomatically)
                    playerAnimation.Play();
                // Each mate is released as soon as it is set up, and the list is cleared after the
                // loop.
                MatchResourcesManager.Instance.ReleaseObject(matesGo[i]);
            }
            matesGo.Clear();
        }

		/// <summary>
		/// Sets the state of the mates selector active.
		/// </summary>
		/// <param name="nState">State of the mates selector active.</param>
        private static void SetSelectorsActiveState(bool nState)
        {
			// Each selector is released right after its active state is set.
			List<GameObject> selectors = MatchResourcesManager.Instance.GetActiveObjectsByTag("MateSelector");
            for (int i = 0; i < selectors.Count; i++)
            {
                selectors[i].SetActive(nState);
                MatchResourcesManager.Instance.ReleaseObject(selectors[i]);
            }
            selectors.Clear();
        }

		/// <summary>
		/// Configures the player for the match won cup.
		/// </summary>
        private void ConfigurePlayer()
        {
            WonCupSettingParam param = (WonCupSettingParam)parameters;
            // The cup is parented to a hand before the player's animation starts.
            if (param.wonCupSceneSettings.cupData.prefab != null)
                ConfigureCup();
            
			GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
            Vector3 playerPos = player.transform.position;
            // Only the height changes; x and z stay where the player already was.
            playerPos.y = -0.023f;
            player.transform.position = playerPos;
            Animation playerAnimation = player.GetComponent<Animation>();
            // AlwaysAnimate keeps the clip playing even when the renderers are not visible.
            // WonCupEndCommand sets this back to BasedOnRenderers.
            playerAnimation.cullingType = AnimationCullingType.AlwaysAnimate;
            AnimationClip anim = param.wonCupSceneSettings.playerAnimation;
            anim.wrapMode = param.wonCupSceneSettings.playerWrapMode;
            playerAnimation.AddClip(anim, anim.name);
            playerAnimation.clip = anim;

            PlayerRenderersCtrl playerRendCtrl = player.GetComponent<PlayerRenderersCtrl>();
            playerRendCtrl.SetVisible(true);
            playerRendCtrl.SetSkinned(true);
            
            // Playback starts after the renderers are made visible and skinned.
            playerAnimation.Play();
            MatchResourcesManager.Instance.ReleaseObject(player);
        }

		/// <summary>
		/// Sets the keeper animation.
		/// </summary>
		/// <param name="nAnim">The animation to use in the keeper.</param>
		/// <param name="nPlayAutomatically">This value will execute the animation inmediately.</param>
        private void SetKeeperAnimation(AnimationClip nAnim, bool nPlayAutomatically = true)
        {
            WonCupSettingParam param = (WonCupSettingParam)parameters;
			List<GameObject> keeper = MatchResourcesManager.Instance.GetActiveObjectsByTag("GoalkeeperTeammate");
            // Every keeper found shares one clip, and its wrap mode is set once before the loop.
            nAnim.wrapMode = param.wonCupSceneSettings.keeperWrapMode;
            for (int i = 0; i < keeper.Count; i++)
            {
                keeper[i].GetComponent<PlayerRenderersCtrl>().SetSkinned(true);
                Animation keeperAnim = keeper[i].GetComponent<Animation>();
                keeperAnim.AddClip(nAnim, nAnim.name);
                keeperAnim.clip = nAnim;
                if (nPlayAutomatically)
                    keeperAnim.Play();
            }
            // Keepers are released in a second pass, after all of them have been set up.
            for (int i = 0; i < keeper.Count; i++)
            {
                MatchResourcesManager.Instance.ReleaseObject(keeper[i]);
            }
            keeper.Clear();
        }

		/// <summary>
		/// Configures the cup.
		/// </summary>
        private void ConfigureCup()
        {
            WonCupSettingParam param = (WonCupSettingParam)parameters;
			GameObject objPlayer = MatchResourcesManager.Instance.GetObjectByID("Player");
            // The instance is stored on the param so that WonCupEndCommand can destroy it later.
            param.wonCupSceneSettings.cupData.instance = GameObject.Instantiate(param.wonCupSceneSettings.cupData.prefab) as GameObject;
            // The cup is attached to the left or right hand transform from AnimationQueue. Zero
            // local position and identity rotation snap it onto that hand.
            param.wonCupSceneSettings.cupData.instance.transform.parent = (param.wonCupSceneSettings.cupData.playerHand == WonCupSettingParam.Hand.Left ) ? objPlayer.GetComponent<AnimationQueue>().leftHand : objPlayer.GetComponent<AnimationQueue>().rightHand;
            param.wonCupSceneSettings.cupData.instance.transform.localPosition = Vector3.zero;
            param.wonCupSceneSettings.cupData.instance.transform.localRotation = Quaternion.identity;
            MatchResourcesManager.Instance.ReleaseObject(objPlayer);
        }

		/// <summary>
		/// Configures the Won Cup particles.
		/// </summary>
        private void ConfigureParticles()
        {
            WonCupSettingParam param = (WonCupSettingParam)parameters;
            // Instances are appended to any already in the list. WonCupEndCommand destroys them
            // and sets their slots to null.
            for ( int i = 0; i < param.wonCupSceneSettings.particles.Length; i++ )
                param.wonCupSceneSettings.particlesInstnce.Add(GameObject.Instantiate(param.wonCupSceneSettings.particles[i]) as GameObject);
        }

		/// <summary>
		/// Animations finished callback.
		/// </summary>
        private void AnimationFinishedCBK()
        {
            // Called when the camera animation finishes, and it ends the command.
            commandEndCallback();
        }
}
