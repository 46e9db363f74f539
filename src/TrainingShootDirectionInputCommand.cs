/*
 * Replaces the shoot direction input during control-type training with a guided sequence. An arrow
 * is aimed from the ball at the goal and a trainer popup is shown. Confirming the popup starts a
 * countdown, and the countdown's end hides the timer and the arrow and ends the command. When the
 * retry count is above 1, the command ends at once. Outside control training, all of this is
 * skipped and the base command runs.
 */
using UnityEngine;
using Utils;

/// <summary>
/// Training shoot direction input command.
/// </summary>
public class TrainingShootDirectionInputCommand : ShootDirectionInputCommand
{
    /// <summary>
    /// Set by DrawDirectionArrow and hidden again in EndCountDown, so the arrow must be drawn
    /// before the countdown ends.
    /// </summary>
    private SimpleBlendshape arrow;

	///<summary>
	///Gets the new instance.
	///</summary>
    public static TrainingShootDirectionInputCommand Create()
    {
        return TrainingShootDirectionInputCommand.CreateInstance<TrainingShootDirectionInputCommand>();
    }

	/// <summary>
	/// Execute the specified parameters and use this in local context.
	/// </summary>
    protected override void Execute_pv()
    {
        // Fetched before the branch because DrawDirectionArrow reads the viewer's arrow and
        // positions the viewer.
        inputDirectionViewer = GameplayComponents.Instance.GetObjectComponent<InputDirectionViewer>(StaticConf.GameComponentsID.InputDirection);
        if (ScheduledEnhancedTraining.Instance.IsControlType())
        {
            // A retry count above 1 skips the arrow, the popup and the countdown.
            if (ScheduledEnhancedTraining.Instance.CurrentEnhancedData.retry > 1)
            {
                End();
            }
            else
            {
                // The arrow is drawn first because the popup's confirm starts the timer, and the
                // timer's end hides this arrow.
                DrawDirectionArrow();
                ShowTrainerPopUp(ScheduledEnhancedTraining.Instance.CurrentData.type);
            }
        }
        else
        {
            base.Execute_pv();
        }
    }

    /// <summary>
    /// The ball and stadium are released to MatchResourcesManager right after lookup, while the
    /// local references are still used below.
    /// </summary>
    private void DrawDirectionArrow()
    {
        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        MatchResourcesManager.Instance.ReleaseObject(ball);

        Stadium stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium").GetComponent<Stadium>();
        MatchResourcesManager.Instance.ReleaseObject(stadium.gameObject);

        arrow = inputDirectionViewer.Arrow;
        // Only the goal matching stadium.side is kept. The target below uses whichever of the two
        // is non-null.
        Stadium.Info goalNorth = (stadium.side == Stadium.PlayerSide.North) ? stadium.StadiumNorth  : null;
        Stadium.Info goalSouth = (stadium.side == Stadium.PlayerSide.South) ? stadium.StadiumSouth : null;

        Vector3 postPosition = (stadium.side == Stadium.PlayerSide.North) ? stadium.StadiumNorth.goalPostTL.position : stadium.StadiumSouth.goalPostTL.position; 
        inputDirectionViewer.ArrowLengthFactor = 1.0f;
        // The viewer is placed at the negated top-left post position of the player's goal, with
        // the arrow at its full length.
        inputDirectionViewer.PositionateViewer(-postPosition, arrow.MaxArrowLength); 

        Vector3 target  = goalNorth != null ? goalNorth.goalCenter.position : goalSouth.goalCenter.position;
        // Subtracting the ball position and normalizing gives a unit vector from the ball to the
        // goal centre. For example, goal (0,0,50) and ball (0,0,10) give (0,0,1).
        target -= ball.transform.position;
        target.Normalize();

        arrow.gameObject.transform.forward   = target;
        arrow.transform.position = ball.transform.position;

        arrow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called from the popup's confirm. It sets up a single-digit timer starting at 3 that pulses
    /// from 2, shows it, and then hooks EndCountDown to its end.
    /// </summary>
    private void DisplayTimer()
    {
        UIMenu.InGameTimerContent timer = UIController.Menu.GetMenuContent<UIMenu.InGameTimerContent>("InGameTimerContent".GetHashCode());
        timer.StartColor = Color.white;
        timer.PulseColor = Color.green;
        timer.digitType = UIMenu.InGameTimerType.SINGLEDIGIT;
        timer.TimeVal = 3;
        timer.TimeValStartPulseAnimation = 2;
        timer.SetPosition(new Vector3(0,60,0));
        timer.SetSize(2.5f);
        UIController.Menu.ShowContents("InGameTimerContent".GetHashCode());
        UIController.Menu.GetMenuContent<UIMenu.InGameTimerContent>("InGameTimerContent".GetHashCode()).endCallBack = EndCountDown; 
    }

    /// <summary>
    /// This is the last step of the guided sequence: it hides the timer and the arrow before ending
    /// the command.
    /// </summary>
    private void EndCountDown()
    {
        UIController.Menu.HideContents("InGameTimerContent".GetHashCode());
        arrow.gameObject.SetActive(false);
        End();
    }

    private void ShowTrainerPopUp(SkillType skillType)
    {
        // The yes callback is DisplayTimer, so the countdown starts only when the player confirms
        // this popup.
        UIMenu.PopupMessageChooseParam param = new UIMenu.PopupMessageChooseParam() { message = LanguageTagManager.Instance().GetText("controlTrainingPointsInfo"), iconName = "control", labelName = LanguageLabelManager.Instance().GetText("control"), atlasName = "TrainIconsAtlas_0", labelPriceName = string.Empty, iconPriceName = string.Empty, atlasIconPriceName = string.Empty, callBackYes = DisplayTimer, yesEnabled = true, yesLabel = LanguageLabelManager.Instance().GetText("OkMessage"), };
        UIController.Menu.ShowPopup("NewPopupContentChooseWithIcon".GetHashCode(), param);
    }
}
