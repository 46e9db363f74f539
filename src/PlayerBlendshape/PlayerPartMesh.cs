/*
 * Player mesh parts; COUNT is 2, the number of parts before it.
 */
namespace PlayerBlendshape
{
    public enum PlayerPartMesh
    {
        HEAD = 0,
        BODY,
        COUNT
    }
}
