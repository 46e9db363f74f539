/*
 * Setup step that, on Init, fetches the ball from the match resources, initializes its ball
 * prediction and releases the ball again; Deinit does nothing.
 */
namespace SetupComponents
{
	public class BallSetup : GameSetupComponent
	{
		private BallSetup()
		{
		}
		
		private static readonly int id = "BallSetup".GetHashCode();

		public static int ID
		{
			get
			{
				return id;
			}
		}

		public static BallSetup Create()
		{
			return new BallSetup();
		}
		
		public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
		{
			// INITIALIZING THE BALL PREDICTOR 
			UnityEngine.GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball"); 

			// Needs the ball object to carry a BallPrediction component.
			ball.GetComponent<BallPrediction>().Init();
			
			MatchResourcesManager.Instance.ReleaseObject(ball);
		}

		public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
		{
		}
	}
}
