using System.Collections.Generic;
using UnityEngine;

namespace SocialLib
{
	/// <summary>
	/// Facebook connector. There is no Facebook here: login answers NotLogged, and every request
	/// that needs a signed-in user answers Error, so the callers take their not-logged paths.
	/// Answers come on the next frame, as the network's dialogs and requests do.
	/// </summary>
	public class FacebookSocial
	{
		private const string NotLoggedError = "Not logged in to Facebook";

		public string facebookUserID = string.Empty;
		public string facebookUserName = string.Empty;
		public string facebookAccessToken = string.Empty;
		public Texture2D facebookUserProfilePicture;
		public bool isFriendListAvailable;

		private List<FacebookFriendInfo> friendsInfo = new List<FacebookFriendInfo>();

		public bool IsLogged
		{
			get { return false; }
		}

		public string UserPictureUrl
		{
			get { return string.Empty; }
		}

		public List<FacebookFriendInfo> FriendsInfo
		{
			get { return friendsInfo; }
		}

		public void Login(SocialManagerCallback callback)
		{
			Answer(callback, CallbackResult.NotLogged, null);
		}

		public void Logout(SocialManagerCallback callback)
		{
			Answer(callback, CallbackResult.LoggedOut, null);
		}

		public bool FacebookHasPermission(string permission)
		{
			return false;
		}

		public void FacebookPermissionsRequest(string permission, SocialManagerCallback callback)
		{
			Answer(callback, CallbackResult.Error, NotLoggedError);
		}

		public void FacebookGetFriendsList(SocialManagerCallback callback)
		{
			Answer(callback, CallbackResult.Error, NotLoggedError);
		}

		public void FacebookGetProfilePictureTexture(string userID, FacebookProfilePictureTypeEnum type, int width, int height, SocialManagerCallback callback)
		{
			Answer(callback, CallbackResult.Error, NotLoggedError);
		}

		public void FacebookAppRequest(string message, string title, string filters, string data, SocialManagerCallback callback)
		{
			Answer(callback, CallbackResult.Error, NotLoggedError);
		}

		public void FacebookFeed(global::FacebookObject feed, SocialManagerCallback callback)
		{
			Answer(callback, CallbackResult.Error, NotLoggedError);
		}

		public void FacebookPhotoShare(Texture2D photo, string title, string description, SocialManagerCallback callback)
		{
			Answer(callback, CallbackResult.Error, NotLoggedError);
		}

		public void FacebookPhotoInfo(string photoId, SocialManagerCallback callback)
		{
			Answer(callback, CallbackResult.Error, NotLoggedError);
		}

		private void Answer(SocialManagerCallback callback, CallbackResult result, object info)
		{
			if (callback != null)
				Answers.Raise(() => callback(SocialNetwork.Facebook, result, info));
		}

		private class Answers : PluginEventManager<Answers>
		{
			internal static void Raise(System.Action answer)
			{
				Post(answer);
			}
		}
	}
}
