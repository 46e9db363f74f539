/*
 * One step of the ascent display: SetElemActive enables exactly one of the two slider sprites and
 * tints bar and icon gold when active, white otherwise; bar and icon may be left unassigned and
 * are then skipped.
 */
using UnityEngine;

public class UIAscentElem : MonoBehaviour 
{
    [SerializeField]
    private UISprite activeSlider;
    [SerializeField]
    private UISprite disactiveSlider;
    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UISprite bar;
    [SerializeField]
    private UILabel label;

    private readonly Color white = Color.white;
    
    /// <summary>
    /// Inspector-set; if never assigned, Color's default is transparent black.
    /// </summary>
    [SerializeField]
    private Color gold;

    public void SetInfo (string iLabel, string iconName) 
    {
        label.text = iLabel;
        icon.spriteName = iconName;
    }

    public void SetElemActive(bool iOnOff)
    {
        activeSlider.enabled = iOnOff;
        disactiveSlider.enabled = !iOnOff;
        if (bar != null)
        {
            bar.color = iOnOff ?  gold : white;
        }
        if (icon != null)
        {
            icon.color = iOnOff ? gold: white;
        }
        

    }
}
