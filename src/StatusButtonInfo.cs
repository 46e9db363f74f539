/*
 * A status menu button. A press calls the onButtonPressed delegate with the button itself, and the
 * listener can read contentToOpen. HighLight sets the icon and label to full alpha; Hide dims them
 * to 0.3.
 */
using UnityEngine;

public class StatusButtonInfo : MonoBehaviour
{
    public delegate void OnButtonPressedDelegate(StatusButtonInfo sender);

    [SerializeField]
    private UISprite icon = null;

    [SerializeField]
    private UILabelLocalized labelName = null;

    public OnButtonPressedDelegate onButtonPressed;

    public string contentToOpen = string.Empty;

    private float highlightAlpha = 1f;

    private float hideAlpha = 0.3f;

    private void Awake()
    {
        this.enabled = false;
    }

    public void OnButtonPressed()
    {
        // The delegate must be assigned before the first press.
        onButtonPressed(this);
    }

    public void HighLight()
    {
        icon.alpha = highlightAlpha;
        labelName.alpha = highlightAlpha;
    }

    public void Hide()
    {
        icon.alpha = hideAlpha;
        labelName.alpha = hideAlpha;
    }

    void OnDestroy()
    {
        icon = null;
        contentToOpen = null;
        labelName = null;
    }
}
