/*
 * Drives the multiplayer match list screen. Initialize builds the local player's info and requests
 * the match list. CreateList sorts the returned server matches into four groups and fills a grid
 * with category labels and row controllers. Pressing a row swaps the list for a detail view. One
 * back handler either leaves the detail view and reloads the list, or tears the list down so the
 * next Initialize repeats setup. Share captures part of the screen and posts it as a Facebook
 * photo, asking for publish permission first when needed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FootballManagement;
using Multiplayer;
using Match = Multiplayer.Match;
using Player = Multiplayer.Player;
using SocialLib;

public class MultiplayerMatchesController : MonoBehaviour 
{
	//prefabs
	[SerializeField]
	private GameObject m_friendMatchDescriptionPrefab = null;

	[SerializeField]
	private GameObject m_matchesCategoryLabelPrefab = null;

	//fields
	[SerializeField]
	private GameObject m_matchSelectionField = null;

	[SerializeField]
	private FacebookMatchViewFiller m_matchViewFieldFiller = null;

	//ui elements
	[SerializeField]
	private UIGrid m_uiGrid = null;

	[SerializeField]
	private UIScrollBar m_scrollBar = null;

	[SerializeField]
	private UILabel m_infoLabel = null;

	[SerializeField]
	private UIWidget m_screenCaptureFieldWidget = null;

	[SerializeField]
	private UITexture m_testTexture = null;


	/// <summary>
	/// Holds every object placed in the grid, labels and rows alike, so ClearList can destroy them.
	/// OnBackPressed sets it to null and Initialize recreates it.
	/// </summary>
	private List<GameObject> m_gridObjectsList = null;

	/// <summary>
	/// Kept in a field because PermissionsRequestCallback shares it after GetPicture has already
	/// finished.
	/// </summary>
	private Texture2D m_photoCapturedTexture = null;

	private FacebookSocial m_fbSocialRef = null;

	private MultiplayerPlayerInfo m_playerInfo = null;

	private MultiplayerMatchInProgressUndoCommand m_multiplayerMatchInProgressUndoCommand = null;


	/// <summary>
	/// True while the detail view is showing; it decides which branch OnBackPressed takes.
	/// </summary>
	private bool m_isWatchingMatch = false;

	/// <summary>
	/// Guards the one-time setup in Initialize. It is cleared only when back is pressed from the
	/// list itself.
	/// </summary>
	private bool m_isStillAlive = false;


	public void Initialize(MultiplayerMatchInProgressUndoCommand ow_multiplayerMatchInProgressUndoCommand)
	{
		m_multiplayerMatchInProgressUndoCommand = ow_multiplayerMatchInProgressUndoCommand;

		// The parent of m_testTexture is hidden on every call, including repeated calls that skip
		// setup.
		m_testTexture.parent.gameObject.SetActive(false);

		// While the screen is still alive, a repeated call only replaces the undo command
		// reference and keeps the current list.
		if (!m_isStillAlive)
		{
			// The undo command calls OnBackPressed, which is the only place the alive flag is
			// reset.
			m_multiplayerMatchInProgressUndoCommand.Initialize(OnBackPressed);
			
			m_matchViewFieldFiller.gameObject.SetActive(false);
			m_matchSelectionField.SetActive(true);

			m_fbSocialRef = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);

			TeamNotFoundReaction tnfr = TeamNotFoundReaction.LoadTeamsAsset;

			// Fills m_playerInfo from the Facebook login and from the stored profile's team ids
			// and level.
			MultiplayerController.Instance.CreatePlayerInfo(out m_playerInfo,
			                                                m_fbSocialRef.facebookUserID,
			                                                m_fbSocialRef.facebookUserName,
			                                                MultiplayerController.Instance.profile.data.teamId1,
			                                                MultiplayerController.Instance.profile.data.teamId2,
			                                                MultiplayerController.Instance.profile.data.level);

			m_infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-PleaseWaitKey");

			// The list can be null here because OnBackPressed drops it when the screen is left.
			if (m_gridObjectsList == null)
			{
				m_gridObjectsList = new List<GameObject>();
			}
			// This call has to come after the list exists, because RefreshMatchList clears the
			// list first.
			RefreshMatchList();

			m_isStillAlive = true;
		}
	}
	
	private void ClearList()
	{
		// Destroys every grid object this screen created, then empties the list. Unity defers
		// Destroy until the end of the frame, so the objects remain until then.
		for (int i = 0; i < m_gridObjectsList.Count; ++i)
		{
			Destroy(m_gridObjectsList[i]);
		}
		m_gridObjectsList.Clear();
	}
	
	private void CreateList(List<Match> matchList)
	{
		// Clears the please-wait text; the no-match text takes its place below if all groups turn
		// out empty.
		m_infoLabel.text = string.Empty;



		// Four groups are built. waitingMatchList holds running matches, including those the local
		// slot has resigned, and is shown under the waiting-for-opponent label.
		List<MultiplayerMatchInfo> waitingMatchList = new List<MultiplayerMatchInfo>();
		List<MultiplayerMatchInfo> completedMatchList = new List<MultiplayerMatchInfo>();
		List<MultiplayerMatchInfo> joinMatchList =  new List<MultiplayerMatchInfo>();
		List<MultiplayerMatchInfo> resignedMatchList =  new List<MultiplayerMatchInfo>();

		for (int i = 0; i < matchList.Count; ++i)
		{
			Match auxMatch = matchList[i];

			// Finds the local player's profile in this match by server id.
			Profile matchPlayerProfile = auxMatch.GetProfileByServerId(MultiplayerController.Instance.profile.serverId);
			
			MultiplayerPlayerInfo playerOnePlayerInfo = new MultiplayerPlayerInfo(matchPlayerProfile.facebookId, 
			                                                                      matchPlayerProfile.facebookName, 
			                                                                      MultiplayerController.Instance.GetTeamNameByID(matchPlayerProfile.data.teamId1, matchPlayerProfile.data.teamId2), 
			                                                                      matchPlayerProfile.data.level);
			
			MultiplayerPlayerInfo playerTwoPlayerInfo = null;

			Profile opponentProfile = null;
			// Takes the first opponent found with the hashed local server id. If there is none,
			// the opponent comes from the first invite, with an empty team name and level 0.
			if (auxMatch.GetOpponentsProfiles(MultiplayerController.Instance.profile.serverId.GetHashCode()).Count > 0)
			{
				opponentProfile = auxMatch.GetOpponentsProfiles(MultiplayerController.Instance.profile.serverId.GetHashCode())[0];
				
				playerTwoPlayerInfo = new MultiplayerPlayerInfo (opponentProfile.facebookId, 
				                                              	opponentProfile.facebookName, 
				                                              	MultiplayerController.Instance.GetTeamNameByID(opponentProfile.data.teamId1, opponentProfile.data.teamId2), 
				                                              	opponentProfile.data.level);
			}
			else
			{
				Player invitaion = auxMatch.GetInviteByIndex(0);
				playerTwoPlayerInfo = new MultiplayerPlayerInfo(invitaion.facebookId, 
				                                                 invitaion.facebookName, 
				                                                 string.Empty,
				                                                 0);
			}
			
			
			MultiplayerMatchStateEnum matchState = MultiplayerMatchStateEnum.WAITING;
			
			MultiplayerPlayerStatistics playerOneStatistics = new MultiplayerPlayerStatistics(0,0,0,0,0);
			
			MultiplayerPlayerStatistics playerTwoStatistics = new MultiplayerPlayerStatistics(0,0,0,0,0);
			
			// Server WAITING matches get zero goals and zero statistics and always go to the join
			// group. Their state is WAITING when IsJoinedBy is true for the local profile, and
			// JOIN otherwise.
			if (auxMatch.status == ServerMatchStatus.WAITING)
			{
				MultiplayerMatchTeamInfo playerOneMatchPlayerInfo = new MultiplayerMatchTeamInfo(playerOnePlayerInfo, 0, playerOneStatistics);
				MultiplayerMatchTeamInfo playerTwoMatchPlayerInfo = new MultiplayerMatchTeamInfo(playerTwoPlayerInfo, 0, playerTwoStatistics);
				
				if (auxMatch.IsJoinedBy(matchPlayerProfile))
				{
					//se l'avversario non ha ancora accettato
					matchState = MultiplayerMatchStateEnum.WAITING;
				}
				else
				{
					//se l'avversario ha accettato
					matchState = MultiplayerMatchStateEnum.JOIN;
				}
				MultiplayerMatchInfo multiplayerCompletedMatchInfo = new MultiplayerMatchInfo(playerOneMatchPlayerInfo, 
				                                                                              playerTwoMatchPlayerInfo, matchState, auxMatch);
				
				joinMatchList.Add(multiplayerCompletedMatchInfo);
			}
			else
			{
				// Statistics come from the current turn's slots, first for the local profile and
				// then for the opponent profile.
				Slot currentSlot = auxMatch.currentTurn.GetSlotByProfileId(MultiplayerController.Instance.profile.serverId);
				playerOneStatistics = new MultiplayerPlayerStatistics(currentSlot.Occasion,
				                                                      currentSlot.Success ,
				                                                      currentSlot.Failure,
				                                                      currentSlot.PlayerGoal,
				                                                      currentSlot.OpponentGoal);
				
				currentSlot = auxMatch.currentTurn.GetSlotByProfileId(opponentProfile.serverId);
				playerTwoStatistics = new MultiplayerPlayerStatistics(currentSlot.Occasion,
				                                                      currentSlot.Success ,
				                                                      currentSlot.Failure,
				                                                      currentSlot.PlayerGoal,
				                                                      currentSlot.OpponentGoal);
					
				// Each side's score is its own PlayerGoal plus the other slot's OpponentGoal. For
				// example, local slot 2 scored and 1 conceded, with opponent slot 0 scored and 1
				// conceded, gives local 2+1=3 and opponent 1+0=1.
				MultiplayerMatchTeamInfo playerOneMatchPlayerInfo = new MultiplayerMatchTeamInfo(playerOnePlayerInfo, 
				                                                                                 playerOneStatistics.PlayerGoal + playerTwoStatistics.OpponentGoal, playerOneStatistics);
				MultiplayerMatchTeamInfo playerTwoMatchPlayerInfo = new MultiplayerMatchTeamInfo(playerTwoPlayerInfo, 
				                                                                                 playerOneStatistics.OpponentGoal + playerTwoStatistics.PlayerGoal, playerTwoStatistics);
				
				// ACTIVE and RUNNING matches go to the waiting group, as RESIGN when the local
				// slot is RESIGNED and as IN_PROGRESS otherwise.
				if (auxMatch.status == ServerMatchStatus.ACTIVE || auxMatch.status == ServerMatchStatus.RUNNING)
				{
					//partita in corso
					if (auxMatch.currentTurn.GetSlotByProfileId(matchPlayerProfile.serverId).status == ServerSlotStatus.RESIGNED)
					{
						//se il mio server è dimesso
						matchState = MultiplayerMatchStateEnum.RESIGN;
					}
					else
					{
						//se il mio server non è dimesso
						matchState = MultiplayerMatchStateEnum.IN_PROGRESS;
					}
					
					MultiplayerMatchInfo multiplayerCompletedMatchInfo = new MultiplayerMatchInfo(playerOneMatchPlayerInfo, 
					                                                                              playerTwoMatchPlayerInfo, 
					                                                                              matchState, 
					                                                                              auxMatch);
					
					waitingMatchList.Add(multiplayerCompletedMatchInfo);
				}
				else if (auxMatch.status ==  ServerMatchStatus.RESIGNED)
				{
					//e' resign
					matchState = MultiplayerMatchStateEnum.RESIGN;
				
					// A match resigned on the server goes to the resigned group whatever its
					// score.
					MultiplayerMatchInfo multiplayerCompletedMatchInfo = new MultiplayerMatchInfo(playerOneMatchPlayerInfo, 
					                                                                              playerTwoMatchPlayerInfo, 
					                                                                              matchState, 
					                                                                              auxMatch);	
					resignedMatchList.Add(multiplayerCompletedMatchInfo);
				}
				else
				{
					//partita finita
					if (playerOneMatchPlayerInfo.goals > playerTwoMatchPlayerInfo.goals)
					{
						// Any other server status counts as finished and is judged on the summed
						// goals. Using the 3 to 1 example above, the result is VICTORY; equal
						// totals give DRAW.
						matchState = MultiplayerMatchStateEnum.VICTORY;
					}
					else if (playerOneMatchPlayerInfo.goals < playerTwoMatchPlayerInfo.goals)
					{
						matchState = MultiplayerMatchStateEnum.LOSS;
					}
					else
					{
						matchState = MultiplayerMatchStateEnum.DRAW;
					}

					MultiplayerMatchInfo multiplayerCompletedMatchInfo = new MultiplayerMatchInfo(playerOneMatchPlayerInfo, 
					                                                                              playerTwoMatchPlayerInfo, matchState, auxMatch);
					
					completedMatchList.Add(multiplayerCompletedMatchInfo);
				}
			}
		}

		 
		
		// Groups appear in a fixed order: running, join, completed, resigned. Each is preceded by
		// its category label, and an empty group adds nothing.
		if (waitingMatchList.Count > 0)
		{
			InstantiateMatchCategoryLabelInGrid(LanguageLabelManager.Instance().GetText("Multiplayer-WaitingForTheOpponentKey"));
			
			InstantiateFriendDescriptionsInGrid(waitingMatchList);
		}

		if (joinMatchList.Count > 0)
		{
			InstantiateMatchCategoryLabelInGrid(LanguageLabelManager.Instance().GetText("Multiplayer-JoinMatchKey"));
			
			InstantiateFriendDescriptionsInGrid(joinMatchList);
		}
		
		if (completedMatchList.Count > 0)
		{	
			InstantiateMatchCategoryLabelInGrid(LanguageLabelManager.Instance().GetText("Multiplayer-CompletedMatchesKey"));
			
			InstantiateFriendDescriptionsInGrid(completedMatchList);
		}
		
		if (resignedMatchList.Count > 0)
		{		
			InstantiateMatchCategoryLabelInGrid(LanguageLabelManager.Instance().GetText("Multiplayer-ResignedMatchesKey"));
			
			InstantiateFriendDescriptionsInGrid(resignedMatchList);
		}
		
		
		if (waitingMatchList.Count == 0 && completedMatchList.Count == 0 && joinMatchList.Count == 0 && resignedMatchList.Count == 0)
		{
			m_infoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-NoMatchFoundedKey"); 
		}
		

		// The grid is repositioned once all children have been added, and the scroll bar is moved
		// back to 0.
		m_uiGrid.repositionNow = true;
		
		m_scrollBar.value = 0;

		UIController.Menu.EnableUIColliders();
	}
	
	private void InstantiateMatchCategoryLabelInGrid(string i_text)
	{
		GameObject label = Instantiate(m_matchesCategoryLabelPrefab) as GameObject;
		label.transform.parent = m_uiGrid.transform;
		label.transform.localScale = Vector3.one;
		m_gridObjectsList.Add(label);
		
		UILabel auxLabel = label.GetComponent<UILabel>();
		auxLabel.text = LanguageLabelManager.Instance().GetText(i_text);
	}

	private void InstantiateFriendDescriptionsInGrid(List<MultiplayerMatchInfo> i_matchInfoList)
	{
		for (int i = 0; i < i_matchInfoList.Count; ++i)
		{
			GameObject matchDescription = Instantiate(m_friendMatchDescriptionPrefab) as GameObject;
			matchDescription.transform.parent = m_uiGrid.transform;
			matchDescription.transform.localScale = Vector3.one;
			m_gridObjectsList.Add(matchDescription);
			
			FriendMatchDescriptionController friendMatchDescriptionController = matchDescription.GetComponent<FriendMatchDescriptionController>();
			// Every row reports presses back to OnMatchPressed.
			friendMatchDescriptionController.Initialize(i_matchInfoList[i], OnMatchPressed);
		}
	}

	private void OnMatchPressed(MultiplayerMatchInfo i_matchInfo, Texture i_facebookOpponentProfilePicture)
	{
		// Switches from the list to the detail view. The filler receives the match and the
		// picture, the watching flag routes the next back press, and the undo command's alternate
		// back button is turned on.
		m_testTexture.parent.gameObject.SetActive(false);

		m_matchViewFieldFiller.gameObject.SetActive(true);

		m_matchViewFieldFiller.FillFields(i_matchInfo, i_facebookOpponentProfilePicture);

		m_isWatchingMatch = true;
		
		m_matchSelectionField.SetActive(false);

		m_multiplayerMatchInProgressUndoCommand.ActivateAlternateBackButton();
	}

	private void OnBackPressed()
	{
		// From the detail view, back returns to the list and reloads it. From the list, back
		// destroys the rows, drops the list and clears the alive flag so the next Initialize
		// repeats setup.
		if (m_isWatchingMatch)
		{			
			m_isWatchingMatch = false;

			m_matchViewFieldFiller.gameObject.SetActive(false);

			m_matchSelectionField.SetActive(true);

			RefreshMatchList();

		}
		else
		{
			ClearList();

			m_gridObjectsList = null;

			m_isStillAlive = false;
		}
	}

	public void RefreshMatchList()
	{
		// The old rows are destroyed before the request, so the grid stays empty until CreateList
		// runs as the callback.
		ClearList();

		MultiplayerController.Instance.UpdateMatchList(CreateList);
	}


	public void OnSharePressed()
	{
		// Runs as a coroutine because the capture has to wait for the end of the frame.
		StartCoroutine(GetPicture());
	}
	
	private IEnumerator GetPicture()
	{
		// Anchor offsets and size are in UI units based on the UIRoot manual height and are scaled
		// here to screen pixels. At 1920x1080 with a manual height of 720, uiWidth is 1280 and
		// both factors are 1.5. A widget at left 100 with width 400 therefore reads pixels 150 to
		// 750.
		float left = m_screenCaptureFieldWidget.leftAnchor.absolute;
		float bottom = m_screenCaptureFieldWidget.bottomAnchor.absolute;
		float width = m_screenCaptureFieldWidget.width;
		float height = m_screenCaptureFieldWidget.height;
		
		float uiHeight =  transform.root.GetComponent<UIRoot>().manualHeight;
		float uiWidth = uiHeight * (Screen.width / (float)Screen.height);
		float heightAdjustment = Screen.height / uiHeight;
		float widthAdjustment = Screen.width / uiWidth;
		
		Rect rect = new Rect((left) * widthAdjustment,  (bottom) * heightAdjustment, width * widthAdjustment, height * heightAdjustment);
		// The texture is sized to the scaled widget, truncated to whole pixels.
		Texture2D textureToPost = new Texture2D((int)(width * widthAdjustment), (int)(height * heightAdjustment));
		
		// ReadPixels reads from the current render target, so the frame is allowed to finish
		// rendering first.
		yield return new WaitForEndOfFrame();
		
		textureToPost.ReadPixels(rect, 0, 0);
		textureToPost.Apply();
		
		m_photoCapturedTexture = textureToPost;

		// Shares at once when publish_actions is already granted. Otherwise it requests the
		// permission, and PermissionsRequestCallback shares on any non-error result.
		string publishActionsPermission = FacebookPermissions.ExtendedPermissions.publish_actions;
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
			Debug.Log("Permissions denied "+i_info);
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
			Debug.Log("Error on FacebookPhotoShare: "+i_info);
		}
		else
		{
			// The upload's result info is passed on as a string to fetch the photo's info;
			// OnPhotoInfoGetted only logs failures.
			SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoInfo(i_info as string, OnPhotoInfoGetted);
		}
	}
	
	private void OnPhotoInfoGetted(SocialNetwork i_network, CallbackResult i_res, object i_info)
	{
		if (i_res == CallbackResult.Error)
		{
			Debug.Log("Error on FacebookPhotoInfo: "+i_info);
		}
	}
}
