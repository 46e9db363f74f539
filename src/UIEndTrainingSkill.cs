/// <summary>
/// End of a skill training: on success the skill gain goes to the main player, the info box names the
/// trained skill and the slider runs to the level reached out of the skill's maximum.
/// </summary>
public class UIEndTrainingSkill : UIEndTraining
{
    public UIEndTrainingSkill(UILabel messageLabel, UILabel infoLabel, UILabel infoValue, UITrainingInfoBox uiTrainingInfoBox, UISliderAnimation uiSliderAnimation)
        : base(messageLabel, infoLabel, infoValue, uiTrainingInfoBox, uiSliderAnimation)
    {
    }

    public override void ShowSuccess()
    {
        ScheduledTraining.ScheduledTrainingData data = ScheduledEnhancedTraining.Instance.CurrentData;
        Utils.Training.UpdateMainPlayerData();
        int level = Utils.Training.GetEarnedLevels(data.type);
        uiTrainingInfoBox.gameObject.SetActive(true);
        messageLabel.text = string.Empty;
        infoLabel.text = LanguageLabelManager.Instance().GetText(data.type.ToString());
        infoValue.text = level.ToString();
        uiSliderAnimation.Value = level / (float)Utils.Training.GetMaxLevelForSkill(data.type);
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
