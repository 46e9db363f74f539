/*
 * Cleans up after the intercept QTE without the base tag-based cleanup, because Execute_pv does
 * not call base.Execute_pv. It fetches the InterceptDirector, resets it, stops it and ends the
 * command directly.
 */
using UnityEngine;

public class CleanInterceptQTECommand : CleanSchemaCommand
{
	private InterceptDirector interceptDirector;
	
	public static new CleanInterceptQTECommand Create()
	{
		return ScriptableObject.CreateInstance<CleanInterceptQTECommand>();
	}
	
	protected override void Execute_pv()
	{
		// The director is cached in a field but fetched again on every execute.
		interceptDirector = GameplayComponents.Instance.GetObjectComponent<InterceptDirector>(StaticConf.GameComponentsID.InterceptDirector);
		interceptDirector.Reset();
		interceptDirector.Stop();
		commandEndCallback();
	}
	
	private void RestorePlayer(GameObject player)
	{
		player.GetComponent<Animation>().cullingType = AnimationCullingType.BasedOnRenderers;
		player.GetComponent<Animation>().clip = null;
		player.GetComponent<SoccerPlayerAnimation>().RestoreAnimations();		
		player.GetComponent<PlayerConfiguration>().SetRender(false);
		player.GetComponent<PlayerRenderersCtrl>().SetSkinned(false);
		player.GetComponent<AI.Player>().ColliderInPelvis.collider.enabled = true;
	}

	protected override void Interrupt_pv () 
	{
		base.Interrupt_pv();
	}
}
