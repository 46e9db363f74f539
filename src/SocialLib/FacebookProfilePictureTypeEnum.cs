/*
 * Facebook profile picture sizes; DEFAULT is zero.
 */
namespace SocialLib
{
    public enum FacebookProfilePictureTypeEnum
    {
        DEFAULT = 0,
        SQUARE,
        SMALL,
        NORMAL,
        LARGE
    }
}
