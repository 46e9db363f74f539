/*
 * Spins a wind icon faster as intensity rises: the loop duration is rotDuration divided by
 * intensity, e.g. 6 seconds at intensity 3 gives 2. An intensity of zero or less starts nothing.
 */
using UnityEngine;

using FootballManagement;
using GameLogic;

public class UIWindMenu : MonoBehaviour
{
	#region prefabs to change
	[SerializeField] private UIAnimations.UIRotationLoop windAnim = null;
	#endregion
	
	public float rotDuration = 6.0f;
	
	private void Start ()
	{		
		this.enabled = false;
	}

	public void StartAnimation(int intensity)
	{		
		if(intensity > 0 && windAnim != null)
		{			
			windAnim.rotDuration = rotDuration / intensity;
			windAnim.StartAnimations();
		}
	}
	
	public void StopAnimation()
	{
		if(windAnim != null)
		{
			windAnim.StopAnimations();
		}
	}
	
	private void OnDestroy()
	{
		windAnim = null;
	}
  
}
