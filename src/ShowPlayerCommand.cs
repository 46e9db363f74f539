/*
 * Makes the player model render through its PlayerConfiguration and ends at once; this is the same
 * step ShootBallCommand runs before a kick.
 */
using UnityEngine;

public class ShowPlayerCommand: BaseCommand 
{
    //Senza CreateAssetMenu
    public static ShowPlayerCommand Create()
    {
        return ScriptableObject.CreateInstance<ShowPlayerCommand>();
    }

    protected override void Execute_pv()
    {
        GameObject s_ObjPlayer = MatchResourcesManager.Instance.GetObjectByID("Player");
        PlayerConfiguration cfg = s_ObjPlayer.GetComponent<PlayerConfiguration>();
        cfg.SetRender(true);
        MatchResourcesManager.Instance.ReleaseObject(s_ObjPlayer);

        commandEndCallback();
    }
}
