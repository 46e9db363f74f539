/*
 * Shows one friend row: the name label and the profile picture, loaded non-persistently by id.
 * When the row's button is pressed, the stored friend info is handed to the callback given in
 * Initialize. Initialize therefore has to run before OnButtonPressed, since the callback is set
 * only there.
 */
using UnityEngine;
using SocialLib;

public class FriendContainerController : MonoBehaviour
{
    #region Variables

    [SerializeField]
    FacebookPictureLoader
        m_facebookPictureLoader;

    [SerializeField]
    UILabel
        m_profileNameLabel;

    private FacebookFriendInfo
        fbInfo;

    private System.Action<FacebookFriendInfo>
        onButtonPressed;

    #endregion Variables

    #region Public

    public void Initialize(FacebookFriendInfo ifbInfo, System.Action<FacebookFriendInfo> callback)
    {
        m_profileNameLabel.text = ifbInfo.FacebookName;
        m_facebookPictureLoader.DownloadFacebookPicture(ifbInfo.FacebookId);
        onButtonPressed = callback;
        fbInfo = ifbInfo;
    }

    public void OnButtonPressed()
    {
        onButtonPressed(fbInfo);
    }

    #endregion Public
}
