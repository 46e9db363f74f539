/*
 * Loads a Facebook profile picture into a UITexture. The signed-in user's cached picture is used
 * directly when it exists. Otherwise a 100 by 100 square picture is requested, and the callback
 * shows it only if it returns a non-null texture without error. A persistent loader that already
 * holds a texture returns at once.
 */
using UnityEngine;
using SocialLib;

public class FacebookPictureLoader : MonoBehaviour
{
    #region Variables

    [SerializeField]
    UITexture
        m_pictureTexture;

    private Texture
        m_localTexture;

    private bool
        m_isPersistent;

    private FacebookSocial
        m_fbSocialRef;

    private string
        m_userID;

    #endregion Variables

    #region Properties

    public bool isPersistent
    {
        get{ return m_isPersistent; }
    }

    public Texture localTexture
    {
        get { return m_localTexture; }
    }

    #endregion Properties

    #region Public

    public void DownloadFacebookPicture(string i_facebookUserID, bool i_isPersistent = false)
    {
        m_isPersistent = i_isPersistent;
        // Persistence comes from the current call, so a non-persistent call reloads even when a
        // texture is already held.
        if (isPersistent && m_localTexture != null)
            return;

        // A null id falls back to "me", the Graph API alias for the signed-in user.
        if (i_facebookUserID != null)
            m_userID = i_facebookUserID;
        else
            m_userID = "me";

        m_fbSocialRef = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);

        if (m_fbSocialRef.facebookUserProfilePicture != null)
        {
            // The cached picture is used only for the signed-in user, referred to either by the
            // alias or by their own id.
            if (m_userID == "me" || m_userID == m_fbSocialRef.facebookUserID)
            {
                m_localTexture = m_fbSocialRef.facebookUserProfilePicture;
                m_pictureTexture.mainTexture = m_localTexture;
                return;
            }
        }

        m_fbSocialRef.FacebookGetProfilePictureTexture(m_userID, FacebookProfilePictureTypeEnum.SQUARE, 100, 100, LoadingPictureTextureCallback);
    }

    #endregion Public

    #region Private

    private void LoadingPictureTextureCallback(SocialNetwork i_network, CallbackResult i_result, object i_texture2D)
    {
        // On error or a null result, the previous texture stays shown.
        if (i_result != CallbackResult.Error && i_texture2D != null)
        {
            m_localTexture = (Texture2D)i_texture2D;
            m_pictureTexture.mainTexture = m_localTexture;
        }
    }

    #endregion
}
