/*
 * Supported social networks: only Facebook, at zero.
 */
namespace SocialLib
{
    public enum SocialNetwork
    {
        Facebook = 0
    }
}
