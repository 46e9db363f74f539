/*
 * One NGUI achievement row: SetInfo fills title, description and icon sprite, SetEnabled shows or
 * hides all five widgets together, and UpdateColor tints the background with the colour given to
 * Init when completed, gray otherwise.
 */
using UnityEngine;

public class UIAchievement : MonoBehaviour
{
    [SerializeField]
    private UILabel title;
    [SerializeField]
    private UILabel description;
    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UISprite spriteBg;
    [SerializeField]
    private UISprite spriteBgBorder;

    /// <summary>
    /// Static readonly fields are set before any instance exists, so this starts gray until Init is
    /// called.
    /// </summary>
    private Color onActive = defaultColor;
    private  static readonly Color defaultColor = Color.gray;

    public void Init(Color iOnActive)
    {
        onActive = iOnActive;
    }

    public void SetEnabled(bool iOnOff)
    {
        spriteBg.enabled = iOnOff;
        icon.enabled = iOnOff;
        description.enabled = iOnOff;
        title.enabled = iOnOff;
        spriteBgBorder.enabled = iOnOff;
    }

    public void SetInfo(string iTitle, string iDescription, string iIconName)
    {
        title.text = iTitle;
        description.text = iDescription;
        icon.spriteName = iIconName;
    }

    public void UpdateColor(bool Completed)
    {
        spriteBg.color = Completed? onActive : defaultColor;

    }
}
