/*
 * Handles the invite-friends button. Initialize fetches the Facebook handle and re-enables the
 * menu colliders. Pressing the button then sends a Facebook app request, and the colliders are
 * re-enabled again when the request callback returns, whatever the result.
 */
using UnityEngine;
using SocialLib;

public class FacebookInviteFriendsButtonController : MonoBehaviour
{
    #region Variables

    private const string appnonusers = "";
    private FacebookSocial m_fbSocialRef;
    private bool m_isInitialized;

    #endregion Variables

    #region Public

    public void Initialize()
    {
        m_fbSocialRef = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);
        UIController.Menu.EnableUIColliders();

        m_isInitialized = true;
    }

    private void AppRequestCallback(SocialNetwork i_network, CallbackResult i_res, object i_info)
    {
        UIController.Menu.EnableUIColliders();
    }

    public void OnInviteFriendsPressed()
    {
        m_fbSocialRef.FacebookAppRequest("Play to ZenmeLor", "ZenmeLor", string.Empty, null, AppRequestCallback);
    }

    #endregion Public
}
