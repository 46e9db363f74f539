/*
 * String names of camera schema phases, each value equal to its own constant name.
 */
namespace GameplayCamera
{
  public static class SchemaPhaseName
  {
    public const string ActionView = "ActionView";
    public const string DribblingQTEView = "DribblingQTEView";
    public const string BallView = "BallView";
    public const string KickView = "KickView";
  }
}
