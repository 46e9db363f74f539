/*
 * Plays the same four-phase selection animation at the object's own position and adds particle
 * bursts at two moments. Start stops the particles and hooks AutoDestruction to the Touched event
 * of the input-direction viewer, so a touch deactivates the object through ObjectsPool. Particles
 * play during the first 0.05 seconds of phase 0 and again at the very end of phase 2. Phase 3
 * stops them while the geometry is hidden.
 */
using UnityEngine;

public class PyramidSelector : MonoBehaviour 
{
	const string shiningUniform = "_Shining";	
	const float loopTimeOut = 5.0f;
	static AnimationCurve smoothCurve = AnimationCurve.EaseInOut(0,0,1,1);
	
	public Transform geometry;
	public Transform particles;
	
	private float animationTime;
	private int animationState;

	void Start()
	{	
		particles.particleSystem.Stop();		
		
		InputDirectionViewer viewer = GameplayComponents.Instance.GetObjectComponent<InputDirectionViewer>(StaticConf.GameComponentsID.InputDirection);
		viewer.Touched += AutoDestruction;
	}
	
	void AutoDestruction()
	{
		ObjectsPool.ManagedObject.SetActive(transform.gameObject,false);
	}
		
	// Update is called once per frame
	void Update () 
	{	
		animationTime += Time.deltaTime*2;
		
		float normalizedAnimationTime = smoothCurve.Evaluate(Mathf.Sin(animationTime*Mathf.PI));
		
		switch (animationState)
		{
		case 0:
			geometry.localRotation = Quaternion.Euler(270,0,45);
			geometry.position = transform.position+Vector3.up*normalizedAnimationTime*transform.localScale.x;
			// At animationTime 1 the sine term is 0, so every axis ends at a scale of 0.5, which
			// is exactly where case 2 begins.
			geometry.localScale = Vector3.forward*(1.0f-animationTime*0.5f+normalizedAnimationTime*0.1f)+Vector3.right*(animationTime+normalizedAnimationTime)*0.5f+Vector3.up*(animationTime+normalizedAnimationTime)*0.5f;
			// An animationTime under 0.1 covers only the first 0.05 seconds, so the wide, slow
			// burst starts only at the beginning of the phase and is stopped afterwards.
			if( animationTime < 0.1f)			
			{				
				particles.particleSystem.startSpeed = 2.5f;
				particles.particleSystem.startSize = 0.4f;
				particles.particleSystem.startLifetime = 1.0f;
				particles.particleSystem.Play();				
			}			
			else
			{
				particles.particleSystem.Stop();			
			}
			break;
		case 1:
			geometry.position = transform.position+Vector3.up*normalizedAnimationTime*2.0f*transform.localScale.x;
			geometry.localRotation = Quaternion.Euler(270,0,45+Mathf.Lerp(0,360,smoothCurve.Evaluate(animationTime*0.5f)));
			break;
		case 2:
			geometry.localRotation = Quaternion.Euler(270,0,45+Mathf.Lerp(0,360,smoothCurve.Evaluate(animationTime*0.5f+0.5f)));
			geometry.position = transform.position+Vector3.up*normalizedAnimationTime*transform.localScale.x;
			float close = 0.5f;
			// At animationTime 1 the depth reaches 0 and the width 0.25, flattening the pyramid
			// before case 3 sets its scale to zero.
			geometry.localScale = Vector3.forward*(0.5f-animationTime*close+normalizedAnimationTime*0.25f)+Vector3.right*(1.0f-animationTime*close-normalizedAnimationTime*0.25f)*0.5f+Vector3.up*(1.0f-animationTime*close-normalizedAnimationTime*0.25f)*0.5f;
			// Past 0.97, a faster, smaller and shorter-lived burst starts as the pyramid closes,
			// and case 3 then stops it.
			if(animationTime>0.97f)
			{				
				particles.particleSystem.startSpeed = 3.5f;
				particles.particleSystem.startSize = 0.2f;
				particles.particleSystem.startLifetime = 0.5f;
				particles.particleSystem.Play();
			}			
			break;
		case 3:
			geometry.localScale = Vector3.zero;
			particles.particleSystem.Stop();
			break;
		}
		if (animationState>3)
		{
			if (animationTime>loopTimeOut)
			{
				animationTime = 0;
				animationState = 0;
			}
		}
		else if (animationTime>1.0f)
		{
			animationTime = 0;
			animationState++;
		}
		geometry.renderer.sharedMaterial.SetFloat(shiningUniform,1.0f+normalizedAnimationTime*normalizedAnimationTime*0.6f);		
	}
}
