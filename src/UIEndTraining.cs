/*
 * Abstract base for end-of-training panels. It holds the message, info and value labels, a
 * training info box and an animated slider. The public constructor sets them; the protected one
 * leaves them null. Subclasses decide what success, failure and the continue button do, and the
 * finalizer clears the references.
 */
using UIAnimations;
using UnityEngine;

public abstract class UIEndTraining
{
    public UILabel messageLabel;
    public UILabel infoLabel;
    public UILabel infoValue;
    public UITrainingInfoBox uiTrainingInfoBox; 
    public UISliderAnimation uiSliderAnimation;

    public UIEndTraining(UILabel messageLabel, UILabel infoLabel, UILabel infoValue, UITrainingInfoBox uiTrainingInfoBox, UISliderAnimation uiSliderAnimation)
    {
        this.messageLabel = messageLabel;
        this.infoLabel = infoLabel;
        this.infoValue = infoValue;
        this.uiTrainingInfoBox = uiTrainingInfoBox;
        this.uiSliderAnimation = uiSliderAnimation;
    }

    protected UIEndTraining()
    {
    }

    public abstract void ShowSuccess();
    public abstract void ShowFailure();
    public abstract void OnContinueButton(System.Action callBack);

    ~UIEndTraining()
    {
        messageLabel = null;
        infoLabel = null;
        infoValue = null;
        uiTrainingInfoBox = null;
        uiSliderAnimation = null;
    }
}
