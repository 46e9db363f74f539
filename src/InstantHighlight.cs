/*
 * Shows or hides an outline by setting the material's _Outline float to its authored value or to
 * zero.
 */
using UnityEngine;

public class InstantHighlight : MonoBehaviour
{
	public GameObject goWithRender;
	private float outlineValue;

	void Awake()
	{
		// Must run before Start zeroes the property, or the saved width would be zero.
		outlineValue = goWithRender.renderer.material.GetFloat("_Outline");
	}

	void Start()
	{
		goWithRender.renderer.material.SetFloat("_Outline",0);
	}

	public void Highlight(bool active)
	{
		if(active)
		{
			goWithRender.renderer.material.SetFloat("_Outline",outlineValue);
		}
		else
		{
			goWithRender.renderer.material.SetFloat("_Outline",0);
		}
	}

	void OnDisable()
	{
		goWithRender.renderer.material.SetFloat("_Outline",0);
	}
}
