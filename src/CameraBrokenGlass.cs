/*
 * Shows a broken-lens effect when the object is hit or a trigger is entered. If post effects are
 * on, it turns on a dirt overlay and parents the camera under an animated holder. It then plays
 * the next clip in turn and the "cameraBroken" effect, and stays enabled until the clip ends;
 * disabling stops the clip and unparents the camera.
 */
using UnityEngine;

using GraphicsEffects;

public class CameraBrokenGlass : MonoBehaviour
{
	public AnimationClip[] brokenCameraAnimations;
	public Texture2D brokenTexture;
	
	private GameObject parentGameObject;
	private Animation parentCameraAnimation;
	private int currentAnimIndex;
	
	public float brokenFactor = 0.4f;
	
	private void Awake ()
	{
		// The holder's Animation moves the camera once it is parented; clips are registered by
		// their own names, which Play and Stop use later.
		parentGameObject = new GameObject ();
		parentCameraAnimation = parentGameObject.AddComponent<Animation> ();
		
		for (int i = 0; i < brokenCameraAnimations.Length; i++) {
			parentCameraAnimation.AddClip (brokenCameraAnimations [i], brokenCameraAnimations [i].name);
		}
		
		// Kept disabled so Update polls only while a clip plays.
		enabled = false;
	}
	
	private void BrokeGlass ()
	{
		if (PerformanceManager.PostEffects) {
			SceneEffectsComponent l_Scene = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent> (StaticConf.GameComponentsID.SceneEffects);
			GraphicsEffects.PostEffects l_PE = l_Scene.Selected.GetEffectsTypeByID<GraphicsEffects.PostEffects> (StaticConf.EffecsID.actionPostEffectsID);
			
			l_PE.PostEffectComponent.DIRT_ENABLED = true;
			l_PE.PostEffectComponent.dirtiness = brokenFactor;
			l_PE.PostEffectComponent.dirtTexture = brokenTexture;
			
			camera.transform.parent = parentGameObject.transform;
			parentCameraAnimation.enabled = true;
			
			currentAnimIndex++;
			// Round robin that starts at index 1 on the first hit: with three clips the order is
			// 1, 2, 0, 1. The array must not be empty.
			currentAnimIndex %= brokenCameraAnimations.Length;
			parentCameraAnimation.Play (brokenCameraAnimations [currentAnimIndex].name);
			
			GameFXManager.Instance.Play ("cameraBroken");
			
			enabled = true;
		}
	}
	
	private void OnTriggerEnter (Collider iOther)
	{
		BrokeGlass ();
	}
	
	private void OnCollisionEnter (Collision iOther)
	{
		BrokeGlass ();
	}
	
	private void OnDisable ()
	{
		parentCameraAnimation.Stop (brokenCameraAnimations [currentAnimIndex].name);
		parentCameraAnimation.enabled = false;
		
		if (camera.gameObject.activeSelf) {
			camera.transform.parent = null;
		}
	}
	
	private void Update ()
	{
		// Disables itself once the clip stops, which leads to OnDisable.
		enabled = parentCameraAnimation.IsPlaying (brokenCameraAnimations [currentAnimIndex].name);
	}
}
