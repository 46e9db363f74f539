using UnityEngine;

/// <summary>
/// This script is attached to each one of the preview of the content on the left side of the continue menu.
/// The mechanics of this class are very similar to the button.cs and also let us dynamically change the content of the preview,
/// therefore is very similar to the ItemMenu script.
/// </summary>
public class PagePreview : MonoBehaviour
{
    /// <summary>
    /// Menu item that shows a page preview and its news badge; the badge state is mirrored into the
    /// listener's dictionaries through menuContentID's hash.
    /// </summary>
    private int mTag;
    public string menuContentID;
    #region Exposed fields
    public delegate void OnTouchRelease();
    [SerializeField] private UILabelLocalized labelPagePreview;     //UILabel component of the page preview object (to change di text during the execution)
    [SerializeField] private NavigationBarNotification navBarNotification; 
    [SerializeField] private UISprite spritePreview;						//This is the sprite of the preview taken from the page (it must be passed form PageSelector)
    #endregion 	//End of Exposed fields
    #region Private Fields
    private bool pendingNews = false;      //True if a page related to this page preview has a news
    public OnTouchRelease onTouchRelease;
    #endregion //End of Private Fields
    #region Setter and Getter
    public bool hasPendingNews
    {
        get
        {
            return pendingNews;
        }
    }
    public int tag
    {
        set
        {
            mTag = value;
        }
        get
        {
            return mTag;
        }
    }
    #endregion //End of Setter and Getter

    /// <summary>
    /// <para>Return the label text</para>
    /// </summary>    
    public string getLabelText()
    {
        return labelPagePreview.text;
    }

    public float GetSpriteW()
    {
        return spritePreview.localSize.x;
    }

    /// <summary>
    /// <para>Awake method called on creation of the component, it hides the notification and disables
    /// the script to save some computational time.</para>
    /// </summary>
    void Awake()
    {
        HideNotification();
        // The component has no per-frame work, so Update is turned off right after the badge is
        // hidden.
        enabled = false;
    }

    /// <summary>
    /// <para>Change the label text of the page preview container depending on the parameter passed uppon calling on PageSelector</para>
    /// </summary>
    /// <param name="nLabelText"> It is the string containing the tag for the string table</param>
    public void setLabelText(string nLabelText)
    {
        // Only the raw key is compared with the displayed text, which is translated and
        // upper-cased, so the two usually differ and the label is set again.
        if (!string.IsNullOrEmpty(nLabelText) && !nLabelText.Equals(labelPagePreview.text))
        {
            labelPagePreview.text = LanguageLabelManager.Instance().GetText(nLabelText).ToUpper();
        }
    }

    /// <summary>
    /// <para>Change the sprite preview </para>
    /// </summary>
    /// <param name="atlasName">Atlas Name. (Obsolete)</param>
    /// <param name="spriteName">Sprite Name.</param> 
    public void SetSpritePreview(string atlasName, string spriteName)
    {
        SetSpritePreview(spriteName);
    }

    /// <summary>
    /// <para>Change the sprite preview</para>
    /// </summary>    
    public void SetSpritePreview(string spriteName)
    {        
        spritePreview.spriteName = spriteName;
        spritePreview.color = Color.white;
    }

    /// <summary>
    /// <para>Highlight of the Page preview container by applying the highlight color</para>
    /// </summary>
    public void HighlightPagePreview()
    {
        labelPagePreview.color = spritePreview.color = StaticConf.Game.UIColorPreset.buttonNavBarGold;
    }

    /// <summary>
    /// <para>Remove the highlight by restoring the default color</para>
    /// </summary>
    public void RemoveHighLightPagePreview()
    {
        labelPagePreview.color = spritePreview.color = StaticConf.Game.UIColorPreset.whiteColor;
    }

    /// <summary>
    /// Shows the notification bar when a page has pending news
    /// </summary>
    public void ShowNotification()
    {
        pendingNews = true;
        navBarNotification.ShowNotification();
    }

    /// <summary>
    /// Hides the notification bar
    /// </summary>
    public void HideNotification()
    {
        // The shoe shop badge is never cleared here, so its flag and pendingNews stay set until
        // ForceHideNotification or a reset.
        if (menuContentID == "ShoesShopMenuContent")
        {
            return;
        }

        pendingNews = false;
        navBarNotification.HideNotification();

        // A page is cleared in the home dictionary first and in the shop one only if the home one
        // lacks its key; an unknown key changes neither.
        if (GameLogic.NotificationBarEventsListener.notificationBarHome.ContainsKey(menuContentID.GetHashCode()))
        {
            GameLogic.NotificationBarEventsListener.notificationBarHome[menuContentID.GetHashCode()] = false;
        }
        else
        {
            if (GameLogic.NotificationBarEventsListener.notificationBarShop.ContainsKey(menuContentID.GetHashCode()))
            {
                GameLogic.NotificationBarEventsListener.notificationBarShop[menuContentID.GetHashCode()] = false;
            }
        }
    }

    public void OnRelease()
    {
        if (onTouchRelease != null)
        {
            onTouchRelease();
        }
    }

    /// <summary>
    /// Hides only the visual badge and leaves pendingNews and the stored flags untouched, so the
    /// page still counts as having news.
    /// </summary>
    public void ForceHideNotification()
    {
        navBarNotification.HideNotification();
    }

    // avoiding memory leaks
    void OnDestroy()
    {
        labelPagePreview = null;
        menuContentID = null;
        navBarNotification = null;
    }
}
