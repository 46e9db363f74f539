/*
 * Listens for errors on the multiplayer session and answers each one with a connection-lost popup
 * that offers retry or exit. Register hooks ErrorMessageHandler to the session's OnError event.
 * Retry builds a new session from the Facebook login data and hands the same handler to
 * CreateSession. Exit switches the menu to the match selector. Unregister, which the finalizer
 * also runs, detaches the handler.
 */
using UnityEngine;
using Multiplayer;
using SocialLib;

public class MultiplayerConnectionErrorHandler
{

	public void Register()
	{
		// Removing the handler first keeps repeated Register calls from attaching it twice, so a
		// single error does not open two popups.
		MultiplayerController.Instance.session.OnError -= ErrorMessageHandler;
		MultiplayerController.Instance.session.OnError += ErrorMessageHandler;
	}

	~MultiplayerConnectionErrorHandler()
	{
		Unregister();
	}

	public void Unregister()
	{
		MultiplayerController.Instance.session.OnError -= ErrorMessageHandler;
	}

	private void ErrorMessageHandler(MultiplayerCommandError i_retriveErrorEnum, string i_errorString)
	{
		// The popup opens for every error code; the switch below only decides what is logged, and
		// TransportError logs nothing.
		ConnectionLostPopup();

		switch (i_retriveErrorEnum)
		{
			case MultiplayerCommandError.TransportError:

				break;
			
			case MultiplayerCommandError.ProtocolError:
				Debug.Log("Profile retrive error: " + i_retriveErrorEnum + " - " + i_errorString);
				break;
			
			case MultiplayerCommandError.MalformedResponse:
				Debug.Log("Profile retrive error: " + i_retriveErrorEnum + " - " + i_errorString);
				break;

			case MultiplayerCommandError.EncodingError:
				Debug.Log("Profile retrive error: " + i_retriveErrorEnum + " - " + i_errorString);
				break;
			
			case MultiplayerCommandError.DecodingError:
				Debug.Log("Profile retrive error: " + i_retriveErrorEnum + " - " + i_errorString);
				break;
		}

		// UI colliders are re-enabled after every error, whatever the code.
		UIController.Menu.EnableUIColliders();
	}

	private void ConnectionLostPopup()
	{
		UIController.Menu.ShowPopup("PopupContentChooseWithIconMenu".GetHashCode(),
		                            new UIMenu.PopupMessageChooseWithIconParam
		{
			atlasName = "StatNavAtlas_350",
			iconName = "bt_switch_nat",
			message = LanguageLabelManager.Instance().GetText("Multiplayer-ConnectionErrorTitle"),
			labelName = LanguageLabelManager.Instance().GetText("Multiplayer-ConnectionErrorMessage"),
			callBackYes = OnRetryConnection,
			callBackNo = OnExitMultiplayer,
			yesEnabled = true,
			noEnabled = true,
			disableLittleIcon = true
		});
	}

	private void OnRetryConnection()
	{
		FacebookSocial fbSocialRef = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);

		// Builds a fresh session from the Facebook user's id, access token, name and picture URL,
		// passing ErrorMessageHandler as the last argument.
		MultiplayerController.Instance.CreateSession(fbSocialRef.facebookUserID, 
		                                             fbSocialRef.facebookAccessToken,
		                                             fbSocialRef.facebookUserName,
		                                             fbSocialRef.UserPictureUrl,
		                                             null,
		                                             ErrorMessageHandler);
	}

	private void OnExitMultiplayer()
	{
		// Exiting swaps the visible menu contents to the match selector configuration.
		UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfMatchSelector);
	}


}
