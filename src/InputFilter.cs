/*
 * A single shared instance decides whether the first touch is meant for the game rather than the
 * UI, by raycasting its render-texture point through the current UICamera.
 */
using UnityEngine;

public class InputFilter
{
	static private InputFilter instance = new InputFilter();
	private int uiLayer;
	private InputFilter()
	{
		uiLayer = LayerMask.NameToLayer("GUI");
	}

	static public InputFilter GetInstance()
	{
		return instance;
	}

	private void UITouched(Vector3 clickPosition, out bool clickDetected)
	{
		RaycastHit hit;
		// True only when that raycast hits nothing; the detect methods stay false with no touches
		// or no current UICamera.
		clickDetected = !UICamera.Raycast(CameraUtility.GetRenderTexturePoint(clickPosition, UICamera.currentCamera), out hit);
	}

	public bool DetectClick()
	{
		bool clickWantedDetected = false;
		if(Input.touchCount > 0)
		{
			Vector3 clickPosition = Input.GetTouch(0).position;
			if(UICamera.currentCamera != null)
				UITouched(clickPosition, out clickWantedDetected);
		}
		return clickWantedDetected;
	}

	public bool DetectPress()
	{
		bool touchDetected = false;
		if(Input.touchCount > 0)
		{
			TouchPhase phase = Input.GetTouch(0).phase;
			// Only checked on the frame the touch ends.
			if(phase == TouchPhase.Ended)
			{
				Vector3 clickPosition = Input.GetTouch(0).position;
				if(UICamera.currentCamera != null)
					UITouched(clickPosition, out touchDetected);
			}
		}
		return touchDetected;
	}

	public bool DetectInputHoverUI()
	{
		// True only when a hovered object exists and is on the "GUI" layer.
		return !(UICamera.hoveredObject == null || (UICamera.hoveredObject != null && !UICamera.hoveredObject.layer.Equals(uiLayer)));
	}
}
