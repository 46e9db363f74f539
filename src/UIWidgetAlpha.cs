/*
 * Setting Alpha stores the value and copies it to every listed widget; reading returns the stored
 * value, not a widget's.
 */
using UnityEngine;

public class UIWidgetAlpha : MonoBehaviour
{
	[SerializeField]
	private	UIWidget[]	spriteToTweenAlpha;
	private float		internalAphaValue;
	
	public float Alpha 
	{
		get 
		{ 
			return internalAphaValue; 
		} 
		set 
		{ 
			internalAphaValue = value;
			for (int i = 0; i < spriteToTweenAlpha.Length; ++i) 
			{
				spriteToTweenAlpha[i].alpha = internalAphaValue;
			}
		}
	}
}
