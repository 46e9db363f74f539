/*
 * Runs the optional power-up mini-game before a shot and feeds its result into the shot
 * parameters. With no power-up it only predicts the trajectory and ends. For banana or power shots
 * it subscribes to a playing-field animation event, configures the matching UI page and starts the
 * player's animation timeline. The event pauses the animation and shows the page. The page's
 * button callback then hides the page, adjusts the shot, unsubscribes and finishes through
 * OnCommanFinish, so the command ends only after the button is pressed.
 */
using UnityEngine;
using AI;

public class PowerUpQuickTimeEventCommand : BaseCommand {

    public float powerShootInfluence;
    private SoccerPlayingField soccerPlayingField;
    /// <summary>
    /// Hash of the page name chosen in Execute_pv; AnimEvent shows this page, so it must be set
    /// before the event fires.
    /// </summary>
    private int contentToShow;

    public PowerUpQuickTimeEventCommand()
        : base() {
    }

    #region methods

    public static PowerUpQuickTimeEventCommand Create() {
        return ScriptableObject.CreateInstance<PowerUpQuickTimeEventCommand>();
    }
	
    #endregion
	
    #region BaseCommand
    override protected void Execute_pv() {

        soccerPlayingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
        
        ShootParam shootParam = this.parameters as ShootParam;
        switch (shootParam.powerUpSelected) {
            case ShootPowerUp.None:
                OnCommanFinish();
                break;
            case ShootPowerUp.BananaShoot:
                {
                    // The subscription is keyed by the hash of this asset's name, and the same key
                    // is used to unsubscribe.
                    soccerPlayingField.Subscribe(
                        base.name.GetHashCode(), 65u, AnimEvent);
                    UIMenu.PageBananaShootEventContent BananaContent = UIController.Menu.GetMenuContent<UIMenu.PageBananaShootEventContent>(("PageBananaShootEventContent").GetHashCode());

                    BananaContent.GaugeCamera.MainCamera = GameplayComponents.Instance.GetObjectComponent<Camera>(StaticConf.GameComponentsID.MainCamera);
                    BananaContent.GaugeCamera.CameraGauge = GameplayComponents.Instance.GetObjectComponent<Camera>(StaticConf.GameComponentsID.CameraGauge);
                    BananaContent.InstanceGauge = GameplayComponents.Instance.GetComponent(StaticConf.GameComponentsID.GaugeBanana) as GameObject;
                    // This handler is the only way this branch reaches OnCommanFinish, so the
                    // command finishes only once the button is pressed.
                    BananaContent.OnButtonPressed = OnBananaShootComplete;

                    BananaContent.SetShotDirection = shootParam.direction;

                    this.contentToShow = ("PageBananaShootEventContent").GetHashCode();

                    ShowPlayer();
                }
                break;
            case ShootPowerUp.PowerShoot:
                {
                    soccerPlayingField.Subscribe(
                        base.name.GetHashCode(), 65u, AnimEvent);

					UIMenu.PagePowerShootEventContent PowerShootContent = UIController.Menu.GetMenuContent<UIMenu.PagePowerShootEventContent>(("PagePowerShootEventContent").GetHashCode());

					PowerShootContent.OnButtonPressed = OnPowerShootComplete;

                    PowerShootContent.SetShotDirection = shootParam.direction;

                    PowerShootContent.GaugeCamera.MainCamera = GameplayComponents.Instance.GetObjectComponent<Camera>(StaticConf.GameComponentsID.MainCamera);
                    PowerShootContent.GaugeCamera.CameraGauge = GameplayComponents.Instance.GetObjectComponent<Camera>(StaticConf.GameComponentsID.CameraGauge);
					PowerShootContent.InstanceGauge = GameplayComponents.Instance.GetComponent(StaticConf.GameComponentsID.GaugePower) as GameObject;

                    this.contentToShow = ("PagePowerShootEventContent").GetHashCode();

                    ShowPlayer();
                }
                break;
        }
	}

    private void ShowPlayer() {
        GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
        player.GetComponent<PlayerConfiguration>().SetRender(true);
        player.GetComponent<HumanPlayer>().StartAnimationTimeline();
        MatchResourcesManager.Instance.ReleaseObject(player);
    }

    /// <summary>
    /// Runs once: it pauses the animation at the event, shows the chosen page and drops the
    /// subscription, so later events are ignored.
    /// </summary>
    private void AnimEvent(EventInfo iInfo) {
        soccerPlayingField.PauseAnimation(true);
        UIController.Menu.ShowContents(new int[] { contentToShow });
        soccerPlayingField.Unsubscribe(base.name.GetHashCode());
    }

    private void PowerUpUnsuscribe() {
        soccerPlayingField.Unsubscribe(base.name.GetHashCode());
    }

    private void OnPowerShootComplete(float result) {
		UIController.Menu.HideContents(new int[] { ("PagePowerShootEventContent").GetHashCode() });
        ShootParam shootParam = this.parameters as ShootParam;
        // The result scales the kick vector by 1 + result: 0.5 makes it 1.5 times stronger, and 0
        // leaves it unchanged.
        shootParam.out_direction *= (1 + result);
        PowerUpUnsuscribe();
        OnCommanFinish();
    }

    private void OnBananaShootComplete(float result) {
        UIController.Menu.HideContents(new int[] { ("PageBananaShootEventContent").GetHashCode() });
        ShootParam shootParam = this.parameters as ShootParam;
        // The result becomes the y component of the ball spin passed to the trajectory prediction.
        shootParam.out_ball_spin.y = result;
        PowerUpUnsuscribe();
        OnCommanFinish();
    }

    /// <summary>
    /// Predicts the shot from the final kick vector and spin, the ball's current velocity, angular
    /// velocity and position, and the param's external forces, so the prediction reflects any
    /// power-up change; it then ends the command.
    /// </summary>
    private void OnCommanFinish() {
        ShootParam shootParam = this.parameters as ShootParam;
        GameObject ballObj = MatchResourcesManager.Instance.GetObjectByID("Ball");
        PredictBallTrajectory ballTrajectory = GameplayComponents.Instance.GetObjectComponent<PredictBallTrajectory>(StaticConf.GameComponentsID.PredictBallTrajectory);
        ballTrajectory.PredictPlayerShoot(
            shootParam.out_direction, shootParam.out_ball_spin, ballObj.rigidbody.velocity, ballObj.rigidbody.angularVelocity, ballObj.transform.position, shootParam.BallExternalForces);
        MatchResourcesManager.Instance.ReleaseObject(ballObj);
        
        commandEndCallback();
    }

	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
	
}
