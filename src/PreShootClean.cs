/*
 * Undoes the shot setup so the scene is ready for the next action. It hides the in-game timer page
 * and stops the dribbling director. It unparents the ball and turns it toward the goal center
 * picked by the stadium side. It returns the player's Animation component to its default clips and
 * pose, and it disables the direction viewer and hides its arrow. Every step runs synchronously,
 * so the command ends inside Execute_pv.
 */
using UnityEngine;
using AI;

/// <summary>
/// Clean all the game object of shoot
/// </summary>
public class PreShootClean : BaseCommand {
	
	#region fields
    private GameObject player;
    private GameObject ball;

    private Transform playerJTPelvis;
    private Transform targetOnPlayer;

    private Vector3 playerPelvisOriginalPos;
    private Vector3 ballOriginalPos;

    private AnimationClip currentPlayerAnimClip;
    private Animation playerAnim;

	/// <summary>
	/// Clips set in the inspector and removed from the player's Animation in RestorePlayers.
	/// </summary>
	[SerializeField]
	private AnimationClip[] runningPlayerAnimClip;

	[SerializeField]
	private AnimationCurve runningShootTimescaleCurve;

	#endregion
	
	#region methods
	
	#endregion
	
	#region BaseCommand
    protected override void Execute_pv()
    {

        UIController.Menu.HideContents(new int[]{"InGameTimerContent".GetHashCode()});

        GetComponents();

        Clean();
        commandEndCallback();
    }

    private void Clean() {
        DribblingDirector dribblingDirector = GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);
        dribblingDirector.Stop();

        RestoreBall();
        RestorePlayers();
        RestoreArrow();
    
    }

    /// <summary>
    /// Caches the player and ball before handing them back to the resources manager; the restore
    /// steps work on these cached references.
    /// </summary>
    private void GetComponents() {

        this.player = MatchResourcesManager.Instance.GetObjectByID("Player");
        MatchResourcesManager.Instance.ReleaseObject(player);

        this.ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        MatchResourcesManager.Instance.ReleaseObject(ball);
        
    }

    private void RestoreArrow() {
        InputDirectionViewer direction = GameplayComponents.Instance.GetObjectComponent<InputDirectionViewer>(StaticConf.GameComponentsID.InputDirection);
        direction.enabled = false;
        SimpleBlendshape arrow = direction.Arrow;
        // The scale goes back to one before the arrow is hidden, so it starts at its normal size
        // the next time it is activated.
        arrow.transform.localScale = Vector3.one;
        arrow.gameObject.SetActive(false);
        arrow = null;
    }

    private void RestoreBall() {

        GameObject stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
        Stadium teamStadium = stadium.GetComponent<Stadium>();
        MatchResourcesManager.Instance.ReleaseObject(stadium);

        Transform defendGoalCenter;
        // The North side uses the north stadium's goal center, and any other side uses the south
        // one.
        if (teamStadium.side == Stadium.PlayerSide.North)
        {
            defendGoalCenter = teamStadium.StadiumNorth.goalCenter;
        }
        else
        {
            defendGoalCenter = teamStadium.StadiumSouth.goalCenter;
        }

        // With no parent, local rotation and scale are world values; LookAt then replaces the
        // identity rotation with one facing the chosen goal center.
        ball.transform.parent = null;
        ball.transform.localRotation = Quaternion.identity;
        ball.transform.localScale = Vector3.one;
        ball.transform.LookAt(defendGoalCenter);

   }

   private void RestorePlayers() {

        playerAnim = player.GetComponent<Animation>();
        playerAnim.Stop();
        // BasedOnRenderers lets Unity skip animating the player while none of its renderers are
        // visible.
        playerAnim.cullingType = AnimationCullingType.BasedOnRenderers;

		// Each listed clip is removed from the player's Animation before the default animations
		// are restored.
		for (int i = 0; i < runningPlayerAnimClip.Length; i++) {
			playerAnim.RemoveClip(runningPlayerAnimClip[i]);
		}

        SoccerPlayerAnimation soccerPlayerAnimation = player.GetComponent<SoccerPlayerAnimation>();
        soccerPlayerAnimation.RestoreAnimations();
        soccerPlayerAnimation.SampleDefaultPose();
   }

	
	#endregion
}
