using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SocialLib
{
	/// <summary>
	/// The stand-in for Facebook (the sign-in service is not rebuilt): Login signs in one local user,
	/// and while he is signed in each request is granted as Facebook grants it (permissions, an empty
	/// friends list, a feed, an app request, a photo kept as a PNG file in the data folder and its info);
	/// each post prints one line of what was posted. Signed out, every request answers Error.
	/// Answers come on the next frame, as the network's dialogs and requests do.
	/// </summary>
	public class FacebookSocial
	{
		private const string NotLoggedError = "Not logged in to Facebook";
		private const string PhotoSource = "source";

		private bool logged;

		public string facebookUserID = string.Empty;
		public string facebookUserName = string.Empty;
		public string facebookAccessToken = string.Empty;
		public Texture2D facebookUserProfilePicture;
		public bool isFriendListAvailable;

		private List<FacebookFriendInfo> friendsInfo = new List<FacebookFriendInfo>();

		public bool IsLogged
		{
			get { return logged; }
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
			Answers.Raise(() =>
			{
				logged = true;
				facebookUserID = "local";
				facebookUserName = "Local User";
				facebookAccessToken = "local-token";
				Debug.Log("Facebook: signed in as " + facebookUserName);
				if (callback != null)
					callback(SocialNetwork.Facebook, CallbackResult.Logged, null);
			});
		}

		public void Logout(SocialManagerCallback callback)
		{
			logged = false;
			facebookUserID = facebookUserName = facebookAccessToken = string.Empty;
			Debug.Log("Facebook: signed out");
			Answer(callback, CallbackResult.LoggedOut, null);
		}

		public bool FacebookHasPermission(string permission)
		{
			return logged;
		}

		public void FacebookPermissionsRequest(string permission, SocialManagerCallback callback)
		{
			Grant(callback, CallbackResult.Logged, null);
		}

		public void FacebookGetFriendsList(SocialManagerCallback callback)
		{
			isFriendListAvailable = logged;
			Grant(callback, CallbackResult.APISend, null);
		}

		public void FacebookGetProfilePictureTexture(string userID, FacebookProfilePictureTypeEnum type, int width, int height, SocialManagerCallback callback)
		{
			Answer(callback, CallbackResult.Error, NotLoggedError);
		}

		public void FacebookAppRequest(string message, string title, string filters, string data, SocialManagerCallback callback)
		{
			if (logged)
				Debug.Log("Facebook: app request sent to friends: " + title + ": " + message);
			Grant(callback, CallbackResult.RequestSent, null);
		}

		public void FacebookFeed(global::FacebookObject feed, SocialManagerCallback callback)
		{
			if (logged)
				Debug.Log("Facebook: feed posted: " + feed.title + ": " + feed.description + (string.IsNullOrEmpty(feed.imageUrl) ? "" : " (" + feed.imageUrl + ")"));
			Grant(callback, CallbackResult.FeedSent, null);
		}

		/// <summary>
		/// The photo's id is its file's name (without .png) in the data folder's Facebook folder.
		/// </summary>
		public void FacebookPhotoShare(Texture2D photo, string title, string description, SocialManagerCallback callback)
		{
			if (!logged)
			{
				Answer(callback, CallbackResult.Error, NotLoggedError);
				return;
			}
			Directory.CreateDirectory(PhotoFolder);
			string photoId = "photo" + (Directory.GetFiles(PhotoFolder, "*.png").Length + 1);
			string file = PhotoFile(photoId);
			File.WriteAllBytes(file, photo.EncodeToPNG());
			Debug.Log("Facebook: photo shared: " + title + ": " + description + " (" + file + ")");
			Answer(callback, CallbackResult.PhotoShared, photoId);
		}

		public void FacebookPhotoInfo(string photoId, SocialManagerCallback callback)
		{
			Grant(callback, CallbackResult.PhotoInfoGetted, new Dictionary<string, object> { { PhotoSource, PhotoFile(photoId) } });
		}

		private static string PhotoFolder
		{
			get { return Path.Combine(Application.persistentDataPath, "Facebook"); }
		}

		private static string PhotoFile(string photoId)
		{
			return Path.Combine(PhotoFolder, photoId + ".png");
		}

		/// <summary>
		/// Signed in, the request is granted with result; signed out, it answers Error.
		/// </summary>
		private void Grant(SocialManagerCallback callback, CallbackResult result, object info)
		{
			if (logged)
				Answer(callback, result, info);
			else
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
