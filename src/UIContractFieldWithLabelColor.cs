/*
 * Contract row whose SetFieldAndBonus writes the value, then a color tag from
 * ColorExtension.HexConverter in square brackets, then the bonus text, all into one label.
 */
using FootballManagement;
using UnityEngine;

public class UIContractFieldWithLabelColor : UIContractFieldWithLabel
{
    void Awake(){ enabled = false; }

    public void SetInfo(string iLabel, string iField, string spriteIconName, string iAddOrSub, Color color)
    {
        SetInfo(iLabel, iField, spriteIconName);
    }

    public void SetFieldAndBonus(string iField, string iAddOrSub,Color32 color)
    {
        SetField(iField + "[" + ColorExtension.HexConverter(color) + "]" + iAddOrSub);
    }
}
