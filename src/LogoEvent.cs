using UnityEngine;

/// <summary>
/// Gestisce l'evento di animazione del logo nel main menu e la relativa callback al
/// completamento dell'animazione
/// </summary>
public class LogoEvent : MonoBehaviour 
{
	/// <summary>
	/// Delegate relativo al completamento dell'animazione del logo
	/// </summary>
	public delegate void AnimationFinishedCallback();
	
	[SerializeField]
	private Animation animation;
	
	/// <summary>
	/// Disabled at start; it only serves the animation event, which Unity still delivers to a
	/// disabled component.
	/// </summary>
	private void Awake () 
	{
		enabled = false;
	}
	
	/// <summary>
	/// Called by an animation event; throws if no OnFinished callback has been assigned.
	/// </summary>
	private void OnAnimationFinished () 
	{
		OnFinished();
	}
	
	public AnimationFinishedCallback OnFinished;
	
	/// <summary>
	/// Attiva il componente nel quale risiede il controller e lancia l'animazione del logo
	/// </summary>
	public void Play () 
	{
		// Activates the parent object first, because an inactive hierarchy cannot play the
		// animation.
		transform.parent.gameObject.SetActive(true);
		animation.Play();
	}
	
	/// <summary>
	/// Disattiva il componente nel quale risiede il controller
	/// </summary>
	public void Deactivate () 
	{
		transform.parent.gameObject.SetActive(false);
	}
}
