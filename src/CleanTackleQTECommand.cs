/*
 * Undoes the tackle QTE state held in tackleParam, then runs the CleanSchemaCommand cleanup, which
 * ends the command. On a foul the player is first moved back to originalPelvisPos. Whenever a
 * player is set, its animation is stopped and restored, culling returns to renderer-based and
 * skinning is turned off. The tackle clip on the ball's Animation child is stopped and removed.
 */
using UnityEngine;

public class CleanTackleQTECommand : CleanSchemaCommand
{
	public TackleQTEParam tackleParam;
	public string IdleAnimName = "LodA_Idle_LL";
	
	public static new CleanTackleQTECommand Create()
	{
		return ScriptableObject.CreateInstance<CleanTackleQTECommand>();
	}
	
	protected override void Execute_pv()
	{
		Clear();
		
		base.Execute_pv();
	}
	
	protected override void Interrupt_pv ()
	{
		base.Interrupt_pv();
	}
   	
   	private void Clear()
	{
		if(tackleParam.player != null)
		{
			if (tackleParam.status == TackleQTEStatus.Foul)
			{
				ClearOpponentsInstances();	
			}
			
			tackleParam.player.GetComponent<Animation>().Stop();
			tackleParam.player.GetComponent<Animation>().cullingType = AnimationCullingType.BasedOnRenderers;
			tackleParam.player.GetComponent<SoccerPlayerAnimation>().RestoreAnimations();
			tackleParam.player.GetComponent<PlayerRenderersCtrl>().SetSkinned(false);
			
			// Clearing the references makes a repeated Clear skip both blocks.
			tackleParam.player = null;
		}
		
        if(tackleParam.ball != null)
        {	
            FindTransform(tackleParam.ball.transform,"Animation").GetComponent<Animation>().Stop();
			FindTransform(tackleParam.ball.transform,"Animation").GetComponent<Animation>().RemoveClip(tackleParam.ballAnimName);
			FindTransform(tackleParam.ball.transform,"Animation").GetComponent<Animation>().clip = null;
			
            tackleParam.ball = null;
        }
	}
	
	private void ClearOpponentsInstances()
	{
		tackleParam.player.transform.position = tackleParam.originalPelvisPos;
	}
	
	/// <summary>
	/// Checks parent first, then all descendants including inactive ones, and returns the first
	/// name match or null; a missing Animation child makes the ball calls above throw.
	/// </summary>
	private Transform FindTransform(Transform parent, string name)
	{
		if(parent.name == name)
		{
        	return parent;
		}
        Transform[] allTrans = parent.GetComponentsInChildren<Transform>(true);
        foreach(Transform child in allTrans)
        {
            if(child.name == name)
            {
                return child;
            }
        }
        return null;
	}
}
