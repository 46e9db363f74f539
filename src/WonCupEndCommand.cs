/*
 * Ends the won-cup celebration. Execute_pv only registers WonCupSceneEnd as the won-cup page's
 * skip callback, so the command stays running until skip is pressed. The teardown then undoes what
 * WonCupSettingCommand set up: it hides the player and removes the player's clip, cup and
 * particles, resets the camera, and removes the mates' and keeper's setup. After that it clears
 * the skip hook, hides the ball, drops the scene settings, unloads unused assets, switches the FSM
 * to match_reward, and ends the command. Everything relies on the WonCupSettingParam that the
 * setting command filled in.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Won cup end command.
/// </summary>
public class WonCupEndCommand : BaseCommand
{

		///<summary>
		///Gets the instance.
		///</summary>
        public static WonCupEndCommand Create()
        {
            return WonCupEndCommand.CreateInstance<WonCupEndCommand>();
        }

		/// <summary>
		/// Wons the cup scene end.
		/// </summary>
        private void WonCupSceneEnd()
        {
            // These must run before wonCupSceneSettings is set to null below, because RemovePlayer
            // and RemoveMates read it.
            RemovePlayer();
            ResetCameraAnim();
            RemoveMates();
            RemoveKeeper();

			int pageWonID = "PageWonCupContent".GetHashCode();

			UIMenu.PageWonCupContent pageWonCup = UIController.Menu.GetMenuContent<UIMenu.PageWonCupContent>(pageWonID);
			// Cleared so that the page no longer points at this teardown.
			pageWonCup.OnSkipPressCallback = null;

            GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
            ball.SetActive(false);
            MatchResourcesManager.Instance.ReleaseObject(ball);

            WonCupSettingParam param = (WonCupSettingParam)parameters;
            // Dropping the settings reference before UnloadUnusedAssets lets assets reachable only
            // through it be unloaded.
            param.wonCupSceneSettings = null;
            Resources.UnloadUnusedAssets();
            FSM.Instance.ChangeState("match_reward");
            commandEndCallback();
        }


		/// <summary>
		/// Execute the specified parameters and use this in local context.
		/// </summary>
        protected override void Execute_pv()
        {
			int pageWonID = "PageWonCupContent".GetHashCode();
			UIMenu.PageWonCupContent pageWonCup = UIController.Menu.GetMenuContent<UIMenu.PageWonCupContent>(pageWonID);
			// No other setup happens here. The command waits for the page's skip press to call
			// WonCupSceneEnd.
			pageWonCup.OnSkipPressCallback = WonCupSceneEnd;
        }

		/// <summary>
		/// Removes the player.
		/// </summary>
        private void RemovePlayer()
        {
            WonCupSettingParam param = (WonCupSettingParam)parameters;
            GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
            player.GetComponent<PlayerRenderersCtrl>().SetVisible(false);
            player.GetComponent<PlayerRenderersCtrl>().SetSkinned(false);
            // The clip is rewound, unset and removed, and culling is returned to BasedOnRenderers,
            // undoing the AlwaysAnimate that WonCupSettingCommand set.
            player.animation.Rewind();
            player.animation.clip = null;
            player.animation.RemoveClip(param.wonCupSceneSettings.playerAnimation);
            player.animation.cullingType = AnimationCullingType.BasedOnRenderers;
            MatchResourcesManager.Instance.ReleaseObject(player);
            
            GameObject nCupInst = param.wonCupSceneSettings.cupData.instance;
            // The cup instance exists only if a cup prefab was configured, so it can be null.
            if(nCupInst!=null)
                RemoveCup(nCupInst);
            
            param.wonCupSceneSettings.cupData.instance = null;
            // Particle instances are destroyed and their slots set to null, but the list keeps its
            // count.
            for ( int i = 0; i < param.wonCupSceneSettings.particlesInstnce.Count; i++ )
            {
                GameObject.Destroy(param.wonCupSceneSettings.particlesInstnce[i]);
                param.wonCupSceneSettings.particlesInstnce[i] = null;
            }
            player.SetActive(false);
        }

		/// <summary>
		/// Removes the cup.
		/// </summary>
		/// <param name="nCupInst">The instance of the cup.</param>
        private void RemoveCup(GameObject nCupInst)
        {
            // The cup is unparented before Destroy, which in Unity takes effect later in the
            // frame, so it leaves the player's hand hierarchy immediately.
            nCupInst.transform.parent = null;
            GameObject.Destroy(nCupInst);
        }

		/// <summary>
		/// Removes the keeper.
		/// </summary>
        private void RemoveKeeper()
        {
            GameObject go = MatchResourcesManager.Instance.GetObjectByID("GoalkeeperTeammate");
            go.GetComponent<PlayerRenderersCtrl>().SetSkinned(false);
            go.SetActive(false);
            MatchResourcesManager.Instance.ReleaseObject(go);
        }

		/// <summary>
		/// Removes the mates.
		/// </summary>
        private void RemoveMates()
        {
            // Clips are matched to mates by index, the same way SetMatesAnimations added them, so
            // the active teammate list is expected to be in that same order.
            AnimationClip[] matesAnim = (parameters as WonCupSettingParam).wonCupSceneSettings.mateAnimations;
			List<GameObject> matesGo = MatchResourcesManager.Instance.GetActiveObjectsByTag("Teammate");
            for (int i = 0; i < matesGo.Count; i++)
            {
                PlayerRenderersCtrl playerRenderersCtrl = matesGo[i].GetComponent<PlayerRenderersCtrl>();
                playerRenderersCtrl.SetSkinned(false);
                playerRenderersCtrl.animation.RemoveClip(matesAnim[i]);
                matesGo[i].SetActive(false);
            }
			// All mates are released together after the loop.
			MatchResourcesManager.Instance.ReleaseObject(matesGo.ToArray());
        }
	
		/// <summary>
		/// Resets the camera animation.
		/// </summary>
        private static void ResetCameraAnim()
        {
            // Stops and clears the camera clip, and removes the EndOfFrameWaiter that
            // WonCupPhotoCommand added.
            Camera.main.animation.Stop();
            Camera.main.animation.clip = null;
            GameObject.Destroy(Camera.main.gameObject.GetComponent<EndOfFrameWaiter>());
            Camera.main.enabled = true;
        }

        

        protected override void Interrupt_pv()
        {
            base.Interrupt_pv();
        }
}
