/*
 * Builds a grid of Facebook friends the player can challenge and adds an invite-friends entry at
 * the end. Friends who already appear in a match that is not closed, expired or resigned are left
 * out. Initialize shows a wait message, destroys the previous grid entries and asks
 * MultiplayerController to refresh its match list. GenerateFriendList runs only when that refresh
 * returns, so the already-challenged check reads up-to-date matches. If the friend list is not
 * cached yet, it is fetched while menu colliders are disabled and a loading panel is shown.
 * Pressing a friend's challenge button creates a match and then rebuilds the whole grid through
 * Initialize.
 */
using UnityEngine;
using System.Collections.Generic;
using SocialLib;
using Multiplayer;

public class FacebookFriendsChallengeController : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private GameObject
        m_challengeFriendContainerPrefab;

    [SerializeField]
    private GameObject
        m_inviteFriendsPrefab;

    [SerializeField]
    private UIGrid
        m_uiGrid;

    [SerializeField]
    private UILabel
        m_infoLabel;

    /// <summary>
    /// Every grid entry this controller instantiates, friend rows and the invite button alike, so
    /// that ClearList can destroy them before the next rebuild. The list is created on the first
    /// Initialize.
    /// </summary>
    private List<GameObject>
        m_gridObjectsList;

    private FacebookSocial
        m_fbSocialRef;

    #endregion Variables

    #region Mono

    private void Awake()
    {
        // The handle is fetched only here, and GenerateFriendList and CreateList dereference it,
        // so Initialize has to run after this object has awoken.
        m_fbSocialRef = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);
    }

    #endregion Mono

    public void Initialize()
    {
        m_infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-PleaseWaitKey");

        if (m_gridObjectsList == null)
        {
            m_gridObjectsList = new List<GameObject>();
        }
        else
        {
            // A repeat call, for example from OnMatchCreated, destroys the old rows first so that
            // friends are not listed twice.
            ClearList();
        }

        for (int i = 0; i < m_gridObjectsList.Count; i++)
        {
            m_gridObjectsList[i].gameObject.SetActive(false);
        }

        // The grid is built only in OnUpdateFinished, because CheckAlreadyChallengedFriend reads
        // the controller's cached current match list.
        MultiplayerController.Instance.UpdateMatchList(OnUpdateFinished);
    }

    /// <summary>
    /// The updated list passed in is not read here; CheckAlreadyChallengedFriend fetches the
    /// current list itself.
    /// </summary>
    private void OnUpdateFinished(List<Match> i_matchesUpdated)
    {
        GenerateFriendList();
    }

    public void GenerateFriendList()
    {
        // When friends are already cached, the list is built at once without showing the loading
        // panel.
        if (m_fbSocialRef.isFriendListAvailable)
        {
            CreateList();
        }
        else
        {
            // The colliders stay disabled and the loading panel stays visible until
            // FacebookGetFriendsListCallback re-enables and hides them, which it does after
            // success and after error.
            UIController.Menu.DisableUIColliders();
            UIController.Menu.ShowContents("MultiplayerLoadingContent".GetHashCode());
            m_fbSocialRef.FacebookGetFriendsList(FacebookGetFriendsListCallback);
        }
    }

    private void FacebookGetFriendsListCallback(SocialNetwork i_network, CallbackResult i_result, object i_info)
    {
        Debug.Log("##### i_result " + i_result + " #####");
        // Every result except Error builds the list from the cached friends.
        if (i_result != CallbackResult.Error)
        {
            CreateList();
        }
        else
        {
            m_infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-FailedRetrivingFriendsListKey");
            // On failure only the invite button is added, so the player can still invite friends.
            GameObject imvitePrefab = Instantiate(m_inviteFriendsPrefab) as GameObject;
            imvitePrefab.transform.parent = m_uiGrid.transform;

            imvitePrefab.transform.localScale = Vector3.one;

            FacebookInviteFriendsButtonController inviteController = imvitePrefab.GetComponent<FacebookInviteFriendsButtonController>();
            inviteController.Initialize();
            m_gridObjectsList.Add(imvitePrefab);
            m_uiGrid.repositionNow = true;

            m_infoLabel.text = string.Empty;
        }
        UIController.Menu.HideContents("MultiplayerLoadingContent".GetHashCode());
        UIController.Menu.EnableUIColliders();
    }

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
        // Friends appear in FriendsInfo order. With no friends, or with every friend already
        // challenged, the grid holds only the invite button.
        for (int i = 0; i < m_fbSocialRef.FriendsInfo.Count; i++)
        {
            FacebookFriendInfo fbInfo = m_fbSocialRef.FriendsInfo[i];
            if (CheckAlreadyChallengedFriend(fbInfo.FacebookId))
                continue;

            GameObject friendContainerPrefab = Instantiate(m_challengeFriendContainerPrefab) as GameObject;
            friendContainerPrefab.transform.parent = m_uiGrid.transform;

            friendContainerPrefab.transform.localScale = Vector3.one;

            FriendContainerController friendController = friendContainerPrefab.GetComponent<FriendContainerController>();
            friendController.Initialize(fbInfo, OnButtonChallengePressed);
            m_gridObjectsList.Add(friendContainerPrefab);
        }

        GameObject imvitePrefab = Instantiate(m_inviteFriendsPrefab) as GameObject;
        imvitePrefab.transform.parent = m_uiGrid.transform;

        imvitePrefab.transform.localScale = Vector3.one;

        FacebookInviteFriendsButtonController inviteController = imvitePrefab.GetComponent<FacebookInviteFriendsButtonController>();
        inviteController.Initialize();
        m_gridObjectsList.Add(imvitePrefab);
        m_uiGrid.repositionNow = true;

        m_infoLabel.text = string.Empty;

        m_uiGrid.repositionNow = true;
    }

    /// <summary>
    /// Matches are checked in list order and the first live match that has this friend returns
    /// true. A live match is one whose status is not CLOSED, EXPIRED or RESIGNED, and the friend
    /// can appear in it as a profile or as an invite. An empty match list returns false.
    /// </summary>
    private bool CheckAlreadyChallengedFriend(string i_friendID)
    {
        List<Match> matches = MultiplayerController.Instance.GetCurrentMatchList();
        Profile profile = null;
        Player player = null;
        for (int i = 0; i < matches.Count; i++)
        {
            if (matches[i].status == ServerMatchStatus.CLOSED || matches[i].status == ServerMatchStatus.EXPIRED || matches[i].status == ServerMatchStatus.RESIGNED)
                continue;

            profile = matches[i].GetProfileByFacebookId(i_friendID);
            if (profile != null)
            {
                return true;
            }

            player = matches[i].GetInviteByFacebookId(i_friendID);
            if (player != null)
            {
                return true;
            }
        }

        return false;
    }

    private void OnButtonChallengePressed(FacebookFriendInfo fbFriendInfo)
    {
        // The opponent is built from the friend's id, name and picture URL. OnMatchCreated then
        // calls Initialize, which refreshes matches and rebuilds the grid with the
        // already-challenged filter applied.
        Player player = new Player(fbFriendInfo.FacebookId, fbFriendInfo.FacebookName, fbFriendInfo.FacebookPictureUrl);

        MultiplayerController.Instance.CreateMatch(player, OnMatchCreated);
    }

    private void OnMatchCreated(List<Match> i_matchesUpdated)
    {
        Initialize();
    }
}
