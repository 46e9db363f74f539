/*
 * Base contract row: both SetInfo and SetField write the given text into the field label, and
 * Awake turns off per-frame updates.
 */
using FootballManagement;
using UnityEngine;

public class UIContractField : MonoBehaviour
{
    [SerializeField]
    UILabel field;

    [SerializeField]
    UISprite icon;

    void Awake(){ enabled = false; }

    public virtual void SetInfo(string iField, string spriteIconName)
    {
        field.text = iField;
    }

    public void SetField(string iField)
    {
        field.text = iField;
    }
}
