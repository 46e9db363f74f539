/*
 * Drives a random-opponent screen through a per-frame state machine in Update. It requests random
 * opponent profiles, fetches each opponent's picture one at a time, then cycles the shown opponent
 * with slowing steps before settling on the first. Asynchronous callbacks advance m_state, and
 * WAIT parks the machine while a request is pending. The share button captures a screen region and
 * posts it once the publish permission is held, and the challenge button creates a match against
 * the first profile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Multiplayer;
using SocialLib;

public class FacebookRandomOpponentController : MonoBehaviour
{
	[SerializeField] private UIWidget m_screenCaptureFieldWidget;

	[SerializeField] UITexture m_testTexture;
	[SerializeField] private UITexture m_opponentPictureTexture;
	[SerializeField] private FacebookMatchPlayerInfoFiller m_playerInfoFiller;
	[SerializeField] private FacebookMatchPlayerInfoFiller m_opponentInfoFiller;
	[SerializeField] private GameObject m_challengeButtonField;
	[SerializeField] private GameObject m_matchViewField;
	[SerializeField] private MatchJoinField matchJoinField;
	[SerializeField] private UILabel m_pleaseWaitLabel;

	[SerializeField] private FacebookPictureLoader m_playerPictureLoader;

	private enum OpponentGettingState
	{
		GET_OPPONENT,
		GET_PHOTOS,
		WAIT,
		ROTATION,
		STOP,
		END
	}

	private MultiplayerPlayerInfo m_playerInfo;
	private FacebookSocial m_fbSocialRef;
	private Texture2D m_photoCapturedTexture;
	private List<Profile> opponentProfiles;
	private List<Texture2D> m_opponentsPictures;
	private OpponentGettingState m_state;

	private List<MultiplayerPlayerInfo> m_opponentsInfo;
	/// <summary>
	/// First serves as the cursor of the picture fetch, then as the index of the opponent shown
	/// during rotation; it is reset to 0 between the two.
	/// </summary>
	private int m_indexOpponentID;
	/// <summary>
	/// Timer threshold in seconds for the next rotation step; each step raises it to twice its
	/// value plus 0.01.
	/// </summary>
	private float m_minTimeToChangeOpponent;
	private float m_rotationTimer;
	public float MAX_ROTATION_TIME = 2;
	
	/// <summary>
	/// Must run before the first Update, since m_state defaults to GET_OPPONENT and the lists and
	/// the Facebook reference the states use are set up here.
	/// </summary>
	public void Initialize()
	{
		m_testTexture.parent.gameObject.SetActive	(false);
		
		m_playerPictureLoader.DownloadFacebookPicture("me", true);
		m_matchViewField.SetActive(false);
		m_challengeButtonField.SetActive(false);

		m_pleaseWaitLabel.enabled = true;
		m_pleaseWaitLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-PleaseWaitKey");

		m_fbSocialRef = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);
		MultiplayerController.Instance.CreatePlayerInfo(out m_playerInfo,
		                                                m_fbSocialRef.facebookUserID,
		                                                m_fbSocialRef.facebookUserName,
		                                                MultiplayerController.Instance.profile.data.teamId1,
		                                                MultiplayerController.Instance.profile.data.teamId2,
		                                                MultiplayerController.Instance.profile.data.level);

		opponentProfiles = new List<Profile>();
		
		m_opponentsInfo = new List<MultiplayerPlayerInfo>();
		m_opponentsPictures = new List<Texture2D>();
		
		m_indexOpponentID = 0;
		m_minTimeToChangeOpponent = .01f;
		m_rotationTimer = 0;

		m_playerInfoFiller.FillLabels(m_playerInfo);

		m_state = OpponentGettingState.GET_OPPONENT;
	}

	private void Update()
	{
		switch( m_state )
		{
		case OpponentGettingState.GET_OPPONENT:
			GetOpponent();
			break;
		case OpponentGettingState.GET_PHOTOS:
			GetPhotos();
			break;
		case OpponentGettingState.WAIT:
			Wait();
			break;
		case OpponentGettingState.ROTATION:
			Rotation();
			break;
		case OpponentGettingState.STOP:
			Stop();
			break;
		}
	}
	private void GetPhotos()
	{
		// Switching to WAIT first keeps Update from issuing another download each frame while this
		// one is pending; the callback moves the state on.
		m_state = OpponentGettingState.WAIT;

		Profile opponentProfile = opponentProfiles[m_indexOpponentID];
		MultiplayerPlayerInfo opponentInfo = new MultiplayerPlayerInfo(opponentProfile.facebookId, opponentProfile.facebookName, MultiplayerController.Instance.GetTeamNameByID(opponentProfile.data.teamId1, opponentProfile.data.teamId2), opponentProfile.level);
		m_fbSocialRef.FacebookGetProfilePictureTexture(opponentInfo.FacebookID, FacebookProfilePictureTypeEnum.DEFAULT, 0, 0, 
		                                               delegate(SocialNetwork i_network, CallbackResult i_result, object i_texture2D)
		{
			// A failed download still appends a null texture, so the picture and info lists stay
			// index-aligned with opponentProfiles.
			if( i_result != CallbackResult.Error )
			{
				m_opponentsPictures.Add( (Texture2D)i_texture2D );
			}
			else
			{
				m_opponentsPictures.Add( null );
			}
			
			m_opponentsInfo.Add(opponentInfo);
			
			++m_indexOpponentID;
			// While profiles remain, the state loops back through GET_PHOTOS for the next one;
			// after the last, the cursor returns to 0 and rotation starts with the match view
			// shown.
			if( m_indexOpponentID < opponentProfiles.Count )
			{
				m_state = OpponentGettingState.GET_PHOTOS;
			}
			else
			{
				m_indexOpponentID = 0;
				m_state = OpponentGettingState.ROTATION;

				m_matchViewField.SetActive(true);
				m_pleaseWaitLabel.enabled = false;

				UIController.Menu.HideContents("MultiplayerLoadingContent".GetHashCode());
			}

			UIController.Menu.EnableUIColliders();
		});
	}

	private void GetOpponent()
	{
		m_state = OpponentGettingState.WAIT;

		MultiplayerController.Instance.GetRandomOpponents( OnGetOpponent );
	}
	private void OnGetOpponent( List<Profile> profiles )
	{
		// With no profiles the machine stays in WAIT and only the message changes; nothing here
		// moves it on again.
		if( profiles.Count > 0 )
		{
			opponentProfiles = profiles;
			m_state = OpponentGettingState.GET_PHOTOS;
		}
		else
		{
			m_state = OpponentGettingState.WAIT;

			m_pleaseWaitLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-NoPlayerFounded");
		}
	}
	private void Wait(){}
	private void Rotation()
	{
		// Example with MAX_ROTATION_TIME 2: a step happens once the timer passes 0.01, 0.03, 0.07,
		// 0.15, 0.31, 0.63 and 1.27 seconds, at most one per frame, and at 2 seconds the state
		// becomes STOP.
		m_rotationTimer += Time.deltaTime;
		
		if( m_rotationTimer >= MAX_ROTATION_TIME)
		{
			m_state = OpponentGettingState.STOP;
		}
		else if( m_rotationTimer >= m_minTimeToChangeOpponent)
		{
			m_minTimeToChangeOpponent = m_minTimeToChangeOpponent*2 + .01f;
			
			++m_indexOpponentID;
			m_indexOpponentID %= opponentProfiles.Count;
			
			m_opponentPictureTexture.mainTexture = m_opponentsPictures[m_indexOpponentID];
			m_opponentInfoFiller.FillLabels(m_opponentsInfo[m_indexOpponentID]);
		}
	}
	private void Stop()
	{
		// The rotation is only visual: the opponent finally shown, and the one OnChallengePressed
		// uses, is always index 0.
		m_opponentPictureTexture.mainTexture = m_opponentsPictures[0];
		m_opponentInfoFiller.FillLabels(m_opponentsInfo[0]);

		m_challengeButtonField.SetActive(true);

		m_state = OpponentGettingState.END;
	}

	public void OnSharePressed()
	{
		StartCoroutine( GetPicture() );
	}
	
	private IEnumerator GetPicture()
	{
		float left = m_screenCaptureFieldWidget.leftAnchor.absolute;
		float bottom = m_screenCaptureFieldWidget.bottomAnchor.absolute;
		float width = m_screenCaptureFieldWidget.width;
		float height = m_screenCaptureFieldWidget.height;
		
		// Scales the widget's UI-unit offsets and size to screen pixels. Example: manual height
		// 720 on a 1920x1080 screen gives a UI width of 1280, so both factors are 1.5 and a
		// 400x300 widget becomes a 600x450 capture.
		float uiHeight= transform.root.GetComponent<UIRoot>().manualHeight;
		float uiWidth= uiHeight * Screen.width / Screen.height;
		
		float heightAdjustment = Screen.height / uiHeight;
		float widthAdjustment = Screen.width / uiWidth;
		
		Rect rect = new Rect(left*widthAdjustment, bottom*heightAdjustment, width*widthAdjustment, height*heightAdjustment);
		
		Texture2D textureToPost = new Texture2D((int)(width*widthAdjustment),(int)(height*heightAdjustment));
		// ReadPixels copies from the current render target, so waiting for the end of the frame
		// lets drawing finish first; Apply then uploads the pixels.
		yield return new WaitForEndOfFrame();
		textureToPost.ReadPixels(rect,0,0);
		textureToPost.Apply();
		
		m_photoCapturedTexture = textureToPost;
		
		string permissions = FacebookPermissions.ExtendedPermissions.publish_actions;
		// Shares at once if the permission is already held; otherwise PermissionsRequestCallback
		// shares the stored capture on success.
		if (m_fbSocialRef.FacebookHasPermission(permissions))
		{
			SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoShare( m_photoCapturedTexture, "ZenmeLor", "Una splendida partita!", OnPhotoUploaded );
		}
		else
		{
			m_fbSocialRef.FacebookPermissionsRequest( permissions, PermissionsRequestCallback );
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
			SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoShare( m_photoCapturedTexture, "ZenmeLor", "Una splendida partita!", OnPhotoUploaded );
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
			// The share result is read as a photo id and used to fetch that photo's details.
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

	public void OnChallengePressed()
	{
		MultiplayerController.Instance.CreateMatch( opponentProfiles[0], null );

		UIController.Menu.UndoContents();
	}
}
