/*
 * Shows the blurred action post-effect on the stadium's jumbotron. Init looks up the selected
 * scene effects and the stadium object, then points the jumbotron material's main texture at the
 * post-effect's blurred render texture. Deinit clears that texture again.
 */
using UnityEngine;

using StaticConf;

namespace SetupComponents
{
    public class StadiumCustomizationSetup : GameSetupComponent
    {
        private static readonly int id = "StadiumCustomizationSetup".GetHashCode();
        public static int ID { get { return id; } }

        private StadiumCustomizationSetup()
        { }

        public static StadiumCustomizationSetup Create()
        {
            return new StadiumCustomizationSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            SceneEffectsComponent sceneEffects = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(GameComponentsID.SceneEffects);
            GraphicsEffects.PostEffects postEffects = sceneEffects.Selected.GetEffectsTypeByID<GraphicsEffects.PostEffects>(EffecsID.actionPostEffectsID);
            // Each GetObjectByID lookup is paired with a ReleaseObject call on the same object, in
            // Init and Deinit alike.
            Stadium stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium").GetComponent<Stadium>();
            MatchResourcesManager.Instance.ReleaseObject(stadium.gameObject);

            if (stadium.JumbotronRenderer != null && postEffects != null)
            {
                // sharedMaterial is the material asset itself, so every renderer using it shows
                // the blurred texture, not only this jumbotron.
                stadium.JumbotronRenderer.sharedMaterial.mainTexture = postEffects.blurredRenderTexture;
            }
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // Unlike Init, Deinit checks the stadium object and its component for null and does
            // nothing if either is missing.
            GameObject stadiumObject = MatchResourcesManager.Instance.GetObjectByID("Stadium");
            if (stadiumObject != null)
            {
                Stadium stadium = stadiumObject.GetComponent<Stadium>();
                if (stadium != null)
                {
                    MatchResourcesManager.Instance.ReleaseObject(stadium.gameObject);
                    if (stadium.JumbotronRenderer != null)
                    {
                        stadium.JumbotronRenderer.sharedMaterial.mainTexture = null;
                    }
                }
            }
        }
    }
}
