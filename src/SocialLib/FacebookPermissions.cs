/*
 * Holds permission names as string constants, grouped by kind.
 */
namespace SocialLib
{
	public static class FacebookPermissions
	{
		public static class ExtendedPermissions
		{
			public const string publish_actions = "publish_actions";
		}
	}
}
