/*
 * Plain holder of one friend's id, name and picture link.
 */
namespace SocialLib
{
	public class FacebookFriendInfo
	{
		public string FacebookId;
		public string FacebookName;
		public string FacebookPictureUrl;
	}
}
