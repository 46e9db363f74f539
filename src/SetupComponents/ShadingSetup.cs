/*
 * Setup step that, on Init, sets ShadingCenter's shared shadow plane to a fixed Y height of 0.005;
 * Deinit leaves that value in place.
 */
using MatchSimulator;
using GraphicsEffects;

namespace SetupComponents
{
    public class ShadingSetup : GameSetupComponent
    {
        /// <summary>
        /// Hash of the class name, computed once per process and exposed through ID.
        /// </summary>
        private static readonly int id = "ShadingSetup".GetHashCode();
        public static int ID { get { return id; } }

        private ShadingSetup()
        { }

        public static ShadingSetup Create()
        {
            return new ShadingSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            float shadowPlaneHeight = 0.005f;
            ShadingCenter.Instance.shadowPlaneY = shadowPlaneHeight;
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
        }
    }
}
