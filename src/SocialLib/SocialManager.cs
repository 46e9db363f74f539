using System.Collections.Generic;

namespace SocialLib
{
	/// <summary>
	/// Holds one connector per social network and routes login and logout to it. Facebook is the
	/// only network, and its connector here is the stand-in that signs in one local user.
	/// </summary>
	public class SocialManager
	{
		private static readonly SocialManager instance = new SocialManager();

		private Dictionary<SocialNetwork, FacebookSocial> socials = new Dictionary<SocialNetwork, FacebookSocial>();

		private SocialManager()
		{
		}

		public static SocialManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// A second call for the same network keeps the connector already made.
		/// </summary>
		public void Init(SocialNetwork network)
		{
			if (!socials.ContainsKey(network))
				socials.Add(network, new FacebookSocial());
		}

		/// <summary>
		/// The connector is made on first use if Init was not called.
		/// </summary>
		public T GetSocial<T>(SocialNetwork network) where T : FacebookSocial
		{
			Init(network);
			return socials[network] as T;
		}

		public bool IsLogged(SocialNetwork network)
		{
			return GetSocial<FacebookSocial>(network).IsLogged;
		}

		public void Login(SocialManagerCallback callback, SocialNetwork network)
		{
			GetSocial<FacebookSocial>(network).Login(callback);
		}

		public void Logout(SocialManagerCallback callback, SocialNetwork network)
		{
			GetSocial<FacebookSocial>(network).Logout(callback);
		}
	}
}
