/// <summary>
/// End of a coach or trainer bonus training: on success that staff member gains a rank and the message
/// names the bonus won; the info box and slider are not used.
/// </summary>
public class UIEndTrainingBonusStage : UIEndTraining
{
    public UIEndTrainingBonusStage(UILabel messageLabel, UILabel infoLabel, UILabel infoValue, UITrainingInfoBox uiTrainingInfoBox, UISliderAnimation uiSliderAnimation)
        : base(messageLabel, infoLabel, infoValue, uiTrainingInfoBox, uiSliderAnimation)
    {
    }

    public override void ShowSuccess()
    {
        // The bonus won is a rank of the staff member the stage was played for.
        Utils.Staff.IncreaseRank(ScheduledEnhancedTraining.Instance.CurrentData.rewardType == ScheduledTraining.RewardType.BonusTrainer ? Utils.Staff.StaffType.PersonalTrainer : Utils.Staff.StaffType.PersonalCoach);
        ScheduledEnhancedTraining.Instance.CurrentStatus = ScheduledTraining.Status.Completed;
        uiTrainingInfoBox.gameObject.SetActive(false);
        uiSliderAnimation.gameObject.SetActive(false);
        infoLabel.text = string.Empty;
        infoValue.text = string.Empty;
        messageLabel.text = LanguageLabelManager.Instance().GetText(ScheduledEnhancedTraining.Instance.CurrentData.rewardType.ToString());
    }

    public override void ShowFailure()
    {
        messageLabel.text = string.Empty;
    }

    public override void OnContinueButton(System.Action callBack)
    {
        callBack();
    }
}
