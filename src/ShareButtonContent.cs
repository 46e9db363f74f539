/*
 * Posts a shareable object to Facebook by two routes: a plain button press logs in and feeds
 * objectRef, while a photo press hands a texture to the nested PhotoRequest. PhotoRequest uploads
 * the texture, fetches the photo's details and tags them with the given title and description. The
 * outer class then copies those details into objectRef and feeds it. Every feed result passes
 * through OnSocialRequest, which runs one of the three delegate lists that other components fill.
 */
using System.Collections.Generic;
using UnityEngine;
using SocialLib;

public class ShareButtonContent : MonoBehaviour
{
	[SerializeField]
	StaticConf.FacebookConf.ActionTypeEnum action;
	
	[SerializeField]	
	FacebookObject objectRef;

	/// <summary>
	/// Filled by other components: OnSocialRequest runs this list on APISend, onSocialFeed on
	/// FeedSent and onSocialError on Error.
	/// </summary>
	[HideInInspector]
	public List<EventDelegate> onSocialRequest = new List<EventDelegate>();

	[HideInInspector]
	public List<EventDelegate> onSocialError = new List<EventDelegate>();

	[HideInInspector]
	public List<EventDelegate> onSocialFeed = new List<EventDelegate>();

	/// <summary>
	/// Keys shared with PhotoRequest, which adds the first two to the photo info; OnPhotoInfoGetted
	/// reads all three back.
	/// </summary>
	const string titleforpost = "title_for_post";
	const string descriptionforpost = "description_for_post";
	const string source = "source";

	public void Set(string iTiltle, string iDescription)
	{
		Set(iTiltle, iDescription, string.Empty);
	}

	/// <summary>
	/// Writes straight into the serialized objectRef, so the next feed posts these values. Passing
	/// string.Empty keeps the current image URL; any other value, including null, replaces it.
	/// </summary>
	public void Set(string iTiltle, string iDescription, string imageUrl)
	{
		objectRef.title = iTiltle;
		objectRef.description = iDescription;
		objectRef.imageUrl = imageUrl != string.Empty ? imageUrl : objectRef.imageUrl;
	}

	public void OnButtonPress()
	{
		GameFXManager.Instance.PlayButtonClick();
		// Login is asynchronous, and the feed is posted from OnSocialLogin only when the result is
		// Logged.
		SocialManager.Instance.Login(OnSocialLogin, SocialNetwork.Facebook);
	}

	public void OnPhotoButtonPress(Texture2D iTexture, string iTitle, string iName)
	{
		GameFXManager.Instance.PlayButtonClick();
		PhotoRequest photoRequest = new PhotoRequest(iTexture, iTitle, iName, OnPhotoInfoGetted);
		photoRequest.Execute();
	}

	/// <summary>
	/// Only PhotoInfoGetted goes on to post, after objectRef takes the title, description and
	/// source from the info. Error is forwarded so onSocialError runs, and NotLogged or any other
	/// result ends the flow silently.
	/// </summary>
	void OnPhotoInfoGetted(SocialNetwork iNetwork, CallbackResult iResult, object iInfo)
	{
		switch (iResult)
		{
			case CallbackResult.PhotoInfoGetted:
				Dictionary<string,object> info = iInfo as Dictionary<string, object>;
				Set(info[titleforpost] as string, info[descriptionforpost] as string, info[source] as string);
				SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookFeed(objectRef, OnSocialRequest);
			break;
			case CallbackResult.Error:
				OnSocialRequest(iNetwork, iResult, iInfo);
			break;
			case CallbackResult.NotLogged:
			break;
		}	
	}

	void OnSocialLogin(SocialNetwork iNetwork, CallbackResult iResult, object iInfo)
	{
		switch (iResult)
		{
			case CallbackResult.Logged:
				SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookFeed(objectRef, OnSocialRequest);
			break;
			case CallbackResult.NotLogged:
			break;
		}
	}

	/// <summary>
	/// A list runs only when EventDelegate.IsValid accepts it, and results other than these three
	/// are ignored.
	/// </summary>
	void OnSocialRequest(SocialNetwork iNetwork, CallbackResult iResult, object iInfo)
	{
		switch (iResult)
		{
			case CallbackResult.APISend:
				if (EventDelegate.IsValid(onSocialRequest))
				{
					EventDelegate.Execute (onSocialRequest);
				}	
			break;
			case CallbackResult.FeedSent:
				if (EventDelegate.IsValid(onSocialFeed))
				{
					EventDelegate.Execute(onSocialFeed);
				}
			break;
			case CallbackResult.Error:
				if (EventDelegate.IsValid(onSocialError))
				{
					EventDelegate.Execute (onSocialError);
				}
			break;
		}
	}

	/// <summary>
	/// Carries the photo share state across its asynchronous steps: permission check or request,
	/// upload, then photo info lookup. The lookup's result goes to the callback given at
	/// construction.
	/// </summary>
	class PhotoRequest
	{
		Texture2D textureToPost;
		string title;
		string description;
		SocialManagerCallback onSocialRequest;

		public PhotoRequest (Texture2D iTextureToPost, string iTitle, string iDescription, SocialManagerCallback iOnSocialRequest)
		{
			textureToPost = iTextureToPost;
			title = iTitle;
			description = iDescription;
			onSocialRequest = iOnSocialRequest;
		}

		public void Execute()
		{
			FacebookSocial facebookSocial = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);

			// Without the publish permission, it is requested first, and OnSocialLoginPhoto
			// uploads only when that request reports Logged.
			if (facebookSocial.FacebookHasPermission(FacebookPermissions.ExtendedPermissions.publish_actions))
			{
				SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoShare(textureToPost, title, description, OnPhotoUploaded);
			}
			else
			{
				facebookSocial.FacebookPermissionsRequest(FacebookPermissions.ExtendedPermissions.publish_actions, OnSocialLoginPhoto);
			}
		}

		void OnSocialLoginPhoto(SocialNetwork i_network, CallbackResult i_result, object i_info)
		{
			switch (i_result)
			{
				case CallbackResult.Logged:
					SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoShare(textureToPost, title, description, OnPhotoUploaded);
				break;

				case CallbackResult.NotLogged:
				break;
				
				case CallbackResult.Error:
				break;
			}
		}

		void OnPhotoUploaded(SocialNetwork i_network, CallbackResult i_result, object i_info)
		{
			if (i_result != CallbackResult.Error)
			{
				SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoInfo(i_info as string, OnPhotoInfoGetted);
			}
		}
		
		void OnPhotoInfoGetted(SocialNetwork i_network, CallbackResult i_result, object i_info)
		{
			Dictionary<string,object> info = i_info as Dictionary<string, object>;
			if (info != null)
			{
				// Dictionary.Add throws if a key is already present. The callback runs even when
				// the info is not a dictionary, so the receiver checks the result itself.
				info.Add(titleforpost, title);
				info.Add(descriptionforpost, description);
			}
			onSocialRequest(i_network, i_result, i_info);
		}	
	}
}
