/*
 * One country flag entry holding an id, a label and an icon; a press passes its id to the callback
 * given through OnFlagPressed.
 */
using UnityEngine;

public class UIFlagElems : MonoBehaviour
{

    [SerializeField]
    private UILabel label;

    [SerializeField]
    private UISprite icon;

    [SerializeField]
    private string id;

    [SerializeField]
    int hashCode;

    System.Action<string> onFlagPressed;


    public int HashCode { get { return hashCode; } set { hashCode = value; } }

    public string ID { get { return id; } }

    void Awake()
    {
        enabled = false;
    }

    public void SetInfo(string iID, string iLabel, string flagIconSpriteName)
    {
        id = iID;
        icon.spriteName = flagIconSpriteName;
        label.text = iLabel;
    }

    /// <summary>
    /// Receives the pressed GameObject but reports only the id; with no callback set, a press does
    /// nothing.
    /// </summary>
    void OnFlagButtonPressed(GameObject obj)
    {
        if( null != onFlagPressed )
        {
            onFlagPressed( id );
        }
    }

    public System.Action<string> OnFlagPressed
    {
        set
        {
            onFlagPressed = value;
        }
    }
}
