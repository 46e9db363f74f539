/*
 * Takes a screen photo for the won-cup page. Execute_pv adds an EndOfFrameWaiter to the main
 * camera and sets a post-effect far factor. At the end of the frame, OnPhotoSnapped reads the
 * screen into a texture, gives it to the page with the polaroid flag set, shows the page, and ends
 * the command.
 */
using UnityEngine;
using Utils;

/// <summary>
/// Won cup photo command.
/// </summary>
public class WonCupPhotoCommand : BaseCommand
{
    private Rect rect = new Rect(0, 0, 0, 0);
    private EndOfFrameWaiter waiter;
    public int photoDimension = 512;
    private int pageWonID;

		/// <summary>
		/// Creates the new instance for Won cup photo command.
		/// </summary>
        public static WonCupPhotoCommand Create()
        {
            return WonCupPhotoCommand.CreateInstance<WonCupPhotoCommand>();
        }
	
		/// <summary>
		/// Raises the photo snapped event.
		/// </summary>
        private void OnPhotoSnapped()
        {
			UIMenu.PageWonCupContent pageWonCup = UIController.Menu.GetMenuContent<UIMenu.PageWonCupContent>(pageWonID);

			// The height keeps the screen's aspect ratio. For example, on a 1080x1920 screen,
			// 1080*(1920/1080f) = 1920.
			int l_heightAspect = (int)(photoDimension * (Screen.height / (float)Screen.width));
            Texture2D tex = new Texture2D(photoDimension,l_heightAspect , TextureFormat.RGB24, false);
            rect.width = photoDimension;
            rect.height = l_heightAspect;
            // ReadPixels copies from the active render target starting at rect's origin. Running
            // in the end-of-frame callback means the frame has already been drawn.
            tex.ReadPixels(rect, 0, 0);
            tex.Apply();
            pageWonCup.Phototexture = tex;
			tex = null;
			pageWonCup.SetPolaroid = true;
			
			UIController.Menu.ShowContents(pageWonID); 

			commandEndCallback(); 
        }

		/// <summary>
		/// Execute the specified parameters and use this in local context.
		/// </summary>
        protected override void Execute_pv()
        {
			// This overrides the 512 default, so the photo is as wide as the screen.
			photoDimension = Screen.width;

			waiter = Camera.main.gameObject.AddComponent<EndOfFrameWaiter>();

			pageWonID = "PageWonCupContent".GetHashCode();

			// The callback is assigned before the waiter is enabled.
			waiter.EndOfFrameCallback = OnPhotoSnapped;

			waiter.camera.enabled = true; 
			waiter.enabled = true;

			SceneEffectsComponent sceneEffectsComponent = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects);
			GraphicsEffects.PostEffects postEffect = sceneEffectsComponent.Selected.GetEffectsTypeByID<GraphicsEffects.PostEffects>(StaticConf.EffecsID.actionPostEffectsID);
			postEffect.PostEffectComponent.farFactor = 0.00005f;
        }

        protected override void Interrupt_pv()
        {
            base.Interrupt_pv();
        }
}
