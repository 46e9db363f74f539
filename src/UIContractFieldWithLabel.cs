/*
 * Adds a caption label to the contract row; SetInfo writes the field through the base overload,
 * then sets the caption.
 */
using FootballManagement;
using UnityEngine;

public class UIContractFieldWithLabel : UIContractField
{
    [SerializeField]
    UILabel label;

    void Awake(){ enabled = false; }

    public void SetInfo(string iLabel, string iField, string spriteIconName)
    {
        SetInfo(iField, spriteIconName);
        label.text = iLabel;
    }
}
