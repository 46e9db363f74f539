/*
 * Outcomes reported by social network operations, with Error last, and a callback delegate that
 * receives the network, the result and extra info.
 */
namespace SocialLib
{
	public enum CallbackResult
    { 
      Logged,
      LoggedOut,
      NotLogged,
      RequestSent,
      RequestCancel,
      FeedSent,
      FeedCancel,
      APISend,
      PhotoLoaded,
      PhotoInfoGetted,
      PhotoShared,
      Error
    }
    public delegate void SocialManagerCallback(SocialNetwork i_network, CallbackResult i_result, object i_info) ;
}
