/*
 * A diff bar that adds particle effects. When the slider animation stops, the handler unsubscribes
 * itself and restores full label alpha. It plays the burst particle only when that is enabled and
 * the value rose. Each UI update tints the thumb particle and colours the label by the sign of the
 * change.
 */
using UnityEngine;
using StaticConf;

public class RelationItemBar : UIDiffBar 
{
	[SerializeField]
	private ParticleSystem particle;	

	[SerializeField]
	private ParticleSystem thumbParticle;

	public bool playParticleAfterAnimation = false;

	protected override void Awake()
	{
		base.Awake();
	}
	
	public override void OnAnimationSliderFinished()
	{
		sliderDiffIndicatorAnim.OnStopAnimation -= OnAnimationSliderFinished;
		
		if( particle != null && playParticleAfterAnimation && increseVal)
		{
			particle.Play();
		}
		labelValue.alpha = 1f;
	}

	protected override void InternalUpdateUI(Color color, float val, float incVal, float diffPos) 
	{
		thumbParticle.startColor = currentColor;
		// Zero counts as no increase, so an unchanged value also turns the label red.
		if (incVal > 0) {
		    labelValue.color = Color.green;
		} else {
		    labelValue.color = Color.red;
		}
		

	}


}
