/*
 * Runs the Facebook matches screen: a grid of match entries, a detail view filled by
 * FacebookMatchViewFiller, and a share action that posts a screenshot of one widget's area.
 * Initialize sets up only once until OnBackPressed clears m_isStillAlive, and it registers
 * OnBackPressed with the undo command. A back press first closes an open detail view; a back press
 * from the grid clears it so the next Initialize rebuilds. Sharing captures the widget area at the
 * end of a frame and then posts it to Facebook, asking for publish_actions first if that
 * permission is missing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SocialLib;
using FootballManagement;

public class FacebookMatchesController : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private GameObject
        m_friendMatchDescriptionPrefab;

    [SerializeField]
    private GameObject
        m_matchesCategoryLabelPrefab;

    [SerializeField]
    private GameObject
        m_matchSelectionField;

    [SerializeField]
    private FacebookMatchViewFiller
        m_matchViewFieldFiller;

    [SerializeField]
    private UIGrid
        m_uiGrid;

    [SerializeField]
    private UIScrollBar
        m_scrollBar;

    [SerializeField]
    private UILabel
        m_infoLabel;

    [SerializeField]
    private UIWidget
        m_screenCaptureFieldWidget;

    [SerializeField]
    private UITexture
        m_testTexture;

    private List<GameObject>
        m_gridObjectsList;

    private MultiplayerPlayerInfo
        m_playerInfo;

    private FacebookSocial
        m_fbSocialRef;

    /// <summary>
    /// Held between the capture and the permission callback so that the same image is posted once
    /// permission is granted.
    /// </summary>
    private Texture2D
        m_photoCapturedTexture;

    private MultiplayerMatchInProgressUndoCommand
        m_multiplayerMatchInProgressUndoCommand;

    /// <summary>
    /// True while the detail view is open; OnBackPressed uses it to choose between closing that
    /// view and leaving the screen.
    /// </summary>
    private bool
        m_isWatchingMatch;

    /// <summary>
    /// Set after the first full setup. While it is true, Initialize only stores the undo command
    /// and hides the test texture's parent, and skips the rebuild.
    /// </summary>
    private bool
        m_isStillAlive;

    #endregion Variables

    #region Public

    public void Initialize(MultiplayerMatchInProgressUndoCommand ow_multiplayerMatchInProgressUndoCommand)
    {
        m_multiplayerMatchInProgressUndoCommand = ow_multiplayerMatchInProgressUndoCommand;
        m_testTexture.parent.gameObject.SetActive(false);

        if (!m_isStillAlive)
        {
            m_multiplayerMatchInProgressUndoCommand.Initialize(OnBackPressed);
            m_matchViewFieldFiller.gameObject.SetActive(false);
            m_matchSelectionField.SetActive(true);
            m_fbSocialRef = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);
            // The player's own info combines the Facebook id and name with the main management
            // player's club name and level.
            m_playerInfo = new MultiplayerPlayerInfo(m_fbSocialRef.facebookUserID, m_fbSocialRef.facebookUserName, ManagementDataManager.GetInstance().MainPlayer.Club.Data.Name, ManagementDataManager.GetInstance().MainPlayer.Data.Stats.Level);
            m_infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-PleaseWaitKey");

            if (m_gridObjectsList == null)
            {
                m_gridObjectsList = new List<GameObject>();
            }
            else
            {
                ClearList();
            }

            if (m_fbSocialRef.isFriendListAvailable)
            {
                CreateList();
            }
            else
            {
                m_fbSocialRef.FacebookGetFriendsList(FacebookGetFriendsListCallback);
            }

            m_isStillAlive = true;
        }
    }

    private void FacebookGetFriendsListCallback(SocialNetwork i_network, CallbackResult i_result, object i_info)
    {
        if (i_result != CallbackResult.Error)
        {
            CreateList();
        }
        else
        {
            // On failure the grid stays empty and only the label reports the error.
            m_infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-FailedRetrivingFriendsListKey");
        }
    }

    #endregion Public

    #region Private

    private void ClearList()
    {
        for (int i = 0; i < m_gridObjectsList.Count; i++)
        {
            Destroy(m_gridObjectsList[i]);
        }

        m_gridObjectsList.Clear();
    }

    private void CreateList()
    {
        m_infoLabel.text = string.Empty;

        List<MultiplayerMatchInfo> currentMatches = new List<MultiplayerMatchInfo>();
        List<MultiplayerMatchInfo> endedMatches = new List<MultiplayerMatchInfo>();

        for (int i = 0; i < m_fbSocialRef.FriendsInfo.Count; i++)
        {
        }
    }

    /// <summary>
    /// The header text is the localized value for the key i_text. The header is tracked in
    /// m_gridObjectsList so that ClearList destroys it with the other entries.
    /// </summary>
    private void InstantiateMatchCategoryLabelInGrid(string i_text)
    {
        GameObject labelPrefab = Instantiate(m_matchesCategoryLabelPrefab) as GameObject;
        labelPrefab.transform.parent = m_uiGrid.transform;

        labelPrefab.transform.localScale = Vector3.one;
        m_gridObjectsList.Add(labelPrefab);

        UILabel categoryLabel = labelPrefab.GetComponent<UILabel>();
        categoryLabel.text = LanguageLabelManager.Instance().GetText(i_text); 
    }

    /// <summary>
    /// Adds one entry per match info, in list order. Each entry reports presses to OnMatchPressed
    /// together with the opponent's picture.
    /// </summary>
    private void InstantiateFriendDescriptionsInGrid(List<MultiplayerMatchInfo> i_matchInfoList)
    {
        for (int i = 0; i < i_matchInfoList.Count; i++)
        {
            GameObject friendDescriptionPrefab = Instantiate(m_friendMatchDescriptionPrefab) as GameObject;
            friendDescriptionPrefab.transform.parent = m_uiGrid.transform;

            friendDescriptionPrefab.transform.localScale = Vector3.one;
            m_gridObjectsList.Add(friendDescriptionPrefab);
            FriendMatchDescriptionController friendDescription = friendDescriptionPrefab.GetComponent<FriendMatchDescriptionController>();
            friendDescription.Initialize(i_matchInfoList[i], OnMatchPressed);
        }
    }

    /// <summary>
    /// Switches from the grid to the detail view and sets m_isWatchingMatch so that the next
    /// OnBackPressed returns to the grid. It then activates the undo command's alternate back
    /// button.
    /// </summary>
    private void OnMatchPressed(MultiplayerMatchInfo i_matchInfo, Texture i_facebookOpponentProfilePicture)
    {
        m_testTexture.parent.gameObject.SetActive(false);

        m_matchViewFieldFiller.gameObject.SetActive(true);
        m_matchViewFieldFiller.FillFields(i_matchInfo, i_facebookOpponentProfilePicture);
        m_isWatchingMatch = true;
        m_matchSelectionField.SetActive(false);

        m_multiplayerMatchInProgressUndoCommand.ActivateAlternateBackButton();
    }

    private void OnBackPressed()
    {
        if (m_isWatchingMatch)
        {
            m_isWatchingMatch = false;
            m_matchViewFieldFiller.gameObject.SetActive(false);
            m_matchSelectionField.SetActive(true);
        }
        else
        {
            // Leaving the screen destroys every entry and drops the list, and clearing the guard
            // makes the next Initialize build everything again.
            ClearList();
            m_gridObjectsList = null;
            m_isStillAlive = false;
        }
    }

    public void OnSharePressed()
    {
        StartCoroutine(GetPicture());
    }

    /// <summary>
    /// Converts the widget's rectangle from UI units to screen pixels. Both factors come out equal
    /// to Screen.height / manualHeight, because uiWidth is derived from the screen's aspect ratio.
    /// For example, manualHeight 720 on a 1920x1080 screen gives uiWidth 1280 and factors 1.5, so a
    /// 400x300 widget at left 100 and bottom 50 becomes the rect (150, 75, 600, 450).
    /// </summary>
    private IEnumerator GetPicture()
    {
        float left = m_screenCaptureFieldWidget.leftAnchor.absolute;
        float bottom = m_screenCaptureFieldWidget.bottomAnchor.absolute;
        float width = m_screenCaptureFieldWidget.width;
        float height = m_screenCaptureFieldWidget.height;

        float uiHeight = transform.root.GetComponent<UIRoot>().manualHeight;
        float uiWidth = uiHeight * (Screen.width / (float)Screen.height);

        float heightAdjustment = Screen.height / uiHeight;
        float widthAdjustment = Screen.width / uiWidth;

        Rect rect = new Rect(left * widthAdjustment, bottom * heightAdjustment, width * widthAdjustment, height * heightAdjustment);

        Texture2D textureToPost = new Texture2D((int)(width * widthAdjustment), (int)(height * heightAdjustment));

        // ReadPixels reads the current frame buffer, so it has to wait until rendering of this
        // frame has finished.
        yield return new WaitForEndOfFrame();
        textureToPost.ReadPixels(rect, 0, 0);
        textureToPost.Apply();
        m_photoCapturedTexture = textureToPost;

        string publishActionsPermission = FacebookPermissions.ExtendedPermissions.publish_actions;
        // With publish_actions already granted, the photo is posted immediately. Otherwise
        // PermissionsRequestCallback posts the stored capture after any non-error response.
        if (m_fbSocialRef.FacebookHasPermission(publishActionsPermission))
        {
            SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoShare(m_photoCapturedTexture, "ZenmeLor", "Una splendida partita!", OnPhotoUploaded);
        }
        else
        {
            m_fbSocialRef.FacebookPermissionsRequest(publishActionsPermission, PermissionsRequestCallback);
        }
    }

    private void PermissionsRequestCallback(SocialNetwork i_network, CallbackResult i_res, object i_info)
    {
        if (i_res == CallbackResult.Error)
        {
            Debug.Log("Permissions denied " + i_info);
        }
        else
        {
            SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoShare(m_photoCapturedTexture, "ZenmeLor", "Una splendida partita!", OnPhotoUploaded);
        }
    }

    private void OnPhotoUploaded(SocialNetwork i_network, CallbackResult i_res, object i_info)
    {
        if (i_res == CallbackResult.Error)
        {
            Debug.Log("Error on FacebookPhotoShare: " + i_info);
        }
        else
        {
            // On success, i_info is passed on as a string to request the photo's info;
            // OnPhotoInfoGetted only logs errors.
            SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoInfo(i_info as string, OnPhotoInfoGetted);
        }
    }

    private void OnPhotoInfoGetted(SocialNetwork i_network, CallbackResult i_res, object i_info)
    {
        if (i_res == CallbackResult.Error)
        {
            Debug.Log("Error on FacebookPhotoInfo: " + i_info);
        }
    }

    #endregion
}
