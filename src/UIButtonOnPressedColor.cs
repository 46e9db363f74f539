/*
 * Fills UIButtonColor's state colours from the sprite's current colour. Default and hover equal
 * that colour, and pressed is that colour minus a preset difference. Disabled uses a preset lock
 * colour in Awake, but SetColor sets it to the new colour itself.
 */
using UnityEngine;

[RequireComponent(typeof (UIButtonColor))]
public class UIButtonOnPressedColor : MonoBehaviour
{
    [SerializeField]
    private UISprite button;

    [SerializeField]
    private UIButtonColor buttonColor;


    private void Awake()
    {
        buttonColor.defaultColor = button.color;
        buttonColor.hover = button.color;
        buttonColor.disabledColor = StaticConf.Game.UIColorPreset.buttonLock;
        // Color subtraction works on each channel, alpha included.
        buttonColor.pressed = buttonColor.defaultColor - StaticConf.Game.UIColorPreset.buttonPressedDiff;

        base.enabled = false;
    }

    public void SetColor(Color col)
    {
        // UIButtonColor stays off while its colour fields are rewritten and is switched on again
        // once all of them are set.
        buttonColor.enabled = false;
        button.color = col;
        SetDefaultColor(col);
        SetHover(col);
        SetDisable(col);
        SetPressedColor( col - StaticConf.Game.UIColorPreset.buttonPressedDiff);
        buttonColor.enabled = true;
    }

    public void SetDefaultColor(Color col)
    {
        this.button.color = col;
        this.buttonColor.defaultColor = col;
    }

    public void SetDisable(Color col)
    {
        this.buttonColor.disabledColor = col;
    }

    public void SetPressedColor(Color col)
    {
        this.buttonColor.pressed = col;
    }

    public void SetHover(Color col)
    {
        this.buttonColor.hover = col;
    }

    void OnDestroy()
    {
        button = null;
        buttonColor = null;
    }
}
