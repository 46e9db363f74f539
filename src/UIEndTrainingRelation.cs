/// <summary>
/// End of a relation training: on success the message names the team whose relation was trained;
/// the info box and slider are not used.
/// </summary>
public class UIEndTrainingRelation : UIEndTraining
{
    /// <summary>
    /// Told true on success; the relations page hands it on as it starts the coach's relation training.
    /// </summary>
    public static System.Action<bool> resultCallBack;

    public UIEndTrainingRelation(UILabel messageLabel, UILabel infoLabel, UILabel infoValue, UITrainingInfoBox uiTrainingInfoBox, UISliderAnimation uiSliderAnimation)
        : base(messageLabel, infoLabel, infoValue, uiTrainingInfoBox, uiSliderAnimation)
    {
    }

    public override void ShowSuccess()
    {
        uiTrainingInfoBox.gameObject.SetActive(false);
        uiSliderAnimation.gameObject.SetActive(false);
        infoLabel.text = string.Empty;
        infoValue.text = string.Empty;
        messageLabel.text = LanguageLabelManager.Instance().GetText(ScheduledEnhancedTraining.Instance.CurrentData.relationTeamType.ToString());
        resultCallBack(true);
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
