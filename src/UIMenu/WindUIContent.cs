/*
 * Shows a wind indicator: a label with the wind speed, and an arrow texture whose UVs scroll and
 * which turns to follow the wind relative to the main camera. The wind vector set through
 * ExternalForces is copied into moveDirection only on activation. While that direction is
 * non-zero, Update animates the arrow every frame.
 */
using UIMenu;
using UnityEngine;

namespace UIMenu
{
	//------------------------------------------------------------------------------
	// WindUIContent
	//------------------------------------------------------------------------------
	public class WindUIContent: IMenuContent
	{
	    private const string offsetValueString = "_Offset";
	    public Vector3 cameraAxis;
	    public Vector3 moveDirection;
	    private Transform main3dCamera;

	    // :: WIND MEMBERS
	    public float magnitudeOffsetFactor;				//used to increase move speed

	    public GameObject windArrow;
	    public UILabel knotLabel;
	    public float speedFactor;
	    private Vector3 externalForces;
	    private float windAlpha;
	    private Vector2 currentOffset;
	    private float windMagnitude;
	    
	    //--------------------------------------------------------------------------
	    public WindUIContent()
	    {
	        cameraAxis = Vector3.forward;
	        speedFactor = 1.5f;
	        windAlpha = 0.5f;
	    }

	    /// <summary>
	    /// The speed shown is the magnitude times 70, rounded and clamped to 0..50. A magnitude of
	    /// 0.5 shows 35; a magnitude of 1.0 gives 70, which is clamped to 50. Only the label
	    /// changes here.
	    /// </summary>
	    public Vector3 ExternalForces
	    {
	        set { 
	            externalForces = value;
	            int wKnot = Mathf.RoundToInt(externalForces.magnitude * 70.0f);
	            wKnot = Mathf.Clamp(wKnot, 0, 50);
				knotLabel.text = wKnot + " Km/h";
	        }
	    }

	    //--------------------------------------------------------------------------
	    protected override void InternalInitialize()
	    {
	        currentOffset = Vector2.zero;
	        // Replaces the constructor's 0.5 with the arrow's own alpha, which ShowUI restores
	        // after HideUI sets it to zero.
	        windAlpha = windArrow.GetComponent<UIWidget>().alpha;
	        main3dCamera = Camera.main.gameObject.transform;
	    }

		protected override void InternalActivate()
		{
			gameObject.SetActive(true);
			enabled = true;
	        moveDirection = externalForces;
	        windMagnitude = moveDirection.magnitude * speedFactor;
	        if (moveDirection == Vector3.zero)
	        {
	            HideUI();
	        }
	        else
	        {
	            ShowUI();
	        }
		}

		protected override void InternalStart()
		{
	        // The base Start disables the component just before this hook, so re-enabling it here
	        // keeps Update running.
	        enabled = true;
		}

		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
			enabled = false;
	    }

		protected override void RegisterMenuContentId()
		{
			if (contentIdName == string.Empty) // usefull for DEBUG
			{
				contentIdName = "WindUIContent";
			}

			contentId = contentIdName.GetHashCode();
		}

		private void Update()
		{
			if (moveDirection != Vector3.zero)
			{
				// Scrolls the texture left by magnitudeOffsetFactor times windMagnitude per frame
				// and wraps back to 0 once below -1. Example: with 0.01 and 0.75 it moves 0.0075
				// per frame and wraps after about 134 frames.
				currentOffset.x -= magnitudeOffsetFactor * windMagnitude;
				if (currentOffset.x < -1.0f) currentOffset.x = 0.0f;

				float height = windArrow.GetComponent<UITexture>().uvRect.height;
				float width = windArrow.GetComponent<UITexture>().uvRect.width;
				float sy = windArrow.GetComponent<UITexture>().uvRect.y;
				windArrow.GetComponent<UITexture>().uvRect = new Rect(currentOffset.x, sy, width, height);
				windArrow.transform.rotation = Quaternion.identity;

				Vector3 camDirection = main3dCamera.transform.right;
				Vector3 windDirection = moveDirection;

				// Vector3.Angle returns an unsigned angle from 0 to 180, so the sign of the cross
				// product's y component sets the turn direction. The rotation is rebuilt from
				// identity each frame rather than added to the previous one.
				float angle = Vector3.Angle(camDirection, windDirection);
				Vector3 cross = Vector3.Cross(windDirection, camDirection);
				if (cross.y < 0) angle = -angle;

				windArrow.transform.rotation *= Quaternion.AngleAxis(angle, cameraAxis);
			}
		}

		private void ShowUI()
		{
	        GetComponent<UISprite>().alpha = 1.0f;
	        knotLabel.alpha = 1.0f;
	        windArrow.GetComponent<UITexture>().alpha = windAlpha;
	        windArrow.SetActive(true);
	    }

		private void HideUI()
		{
	        GetComponent<UISprite>().alpha = 0.0f;
	        knotLabel.alpha = 0.0f;
	        windArrow.GetComponent<UITexture>().alpha = 0.0f;
	        windArrow.SetActive(false);
		}
	}
}
