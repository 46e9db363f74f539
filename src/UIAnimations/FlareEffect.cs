/*
 * Moves a flare sprite or texture across its parent widget, from just outside one edge to just
 * outside the opposite edge. It also sets a z rotation that matches the direction of travel. Awake
 * finds the widget, sets up tween bookkeeping in UIAnimation, places the object at the computed
 * start and fills in the tween targets. It then runs AutoPlay. Each manual flag keeps the value
 * set in the inspector for that end instead of the computed one.
 */
using UnityEngine;
using UIAnimations;

namespace UIAnimations
{
    public class FlareEffect: UIAnimation
    {
        [SerializeField]
        UISprite parentSprite;
        [SerializeField]
        TweenPosition tweenPosAnim;
        [SerializeField]
        TweenRotation tweenRotAnim;

        [SerializeField]
        bool manualStartAnimPos;
        [SerializeField]
        bool manualEndAnimPos;
        [SerializeField]
        bool manualStartAnimRot;
        [SerializeField]
        bool manualEndAnimRot;

        [SerializeField]
        ANIMATION_MOVEMENT_DIRECTION animationDirection;

		UIWidget image;

        /// <summary>
        /// The order matters here. The image has to be found before ConfigureFlare measures its
        /// size, and the tween endpoints have to be set before AutoPlay can start the tweens.
        /// </summary>
        void Awake()
        {
			image = GetComponent<UISprite> ();
			if (image == null)
			{
				// A UISprite is used if one exists; otherwise a UITexture is used.
				image = GetComponent<UITexture>();
			}
            InitializeTweenAnimations();
            ConfigureFlare();
            AutoPlay();
            enabled = false;
        }

        void ConfigureFlare()
        {
			switch (animationDirection)
			{
				case ANIMATION_MOVEMENT_DIRECTION.LEFT_TO_RIGHT:
					ConfigureToRight ();
					break;
				case ANIMATION_MOVEMENT_DIRECTION.RIGHT_TO_LEFT:
					ConfigureToLeft ();
					break;
				case ANIMATION_MOVEMENT_DIRECTION.DOWN_TO_UP:
					ConfigureToUp ();
					break;
				case ANIMATION_MOVEMENT_DIRECTION.UP_TO_DOWN:
					ConfigureToDown ();
					break;
			}
            // The tween sources are read after the switch, so they pick up the start position and
            // rotation just placed on the transform, or the manual ones left on it.
            tweenPosAnim.from = transform.localPosition;
            tweenRotAnim.from = transform.localEulerAngles;
        }

        void ConfigureToLeft()
        {
            if (!manualStartAnimPos)
            {
                transform.localPosition = RightToLeft();
            }
            if (!manualEndAnimPos)
            {
                // The end point is the start point mirrored through the parent's centre, so the
                // flare crosses the whole parent.
                tweenPosAnim.to = -RightToLeft();
            }
            if (!manualStartAnimRot)
            {
                transform.localEulerAngles = LookLeft();
            }
            if (!manualEndAnimRot)
            {
                tweenRotAnim.to = LookLeft();
            }
        }

        void ConfigureToRight()
        {
            if(!manualStartAnimPos)
            {            
                transform.localPosition = LeftToRight();
            }
            if(!manualEndAnimPos)
            {
                tweenPosAnim.to = -LeftToRight();
            }
            if(!manualStartAnimRot)
            {
                transform.localEulerAngles = LookRight();
            }
            if(!manualEndAnimRot)
            {
                tweenRotAnim.to = LookRight();
            }
        }

        void ConfigureToUp()
        {
            if (!manualStartAnimPos)
            {
                transform.localPosition = DownToUp();
            }
            if (!manualEndAnimPos)
            {
                tweenPosAnim.to = -DownToUp();
            }
            if (!manualStartAnimRot)
            {
                transform.localEulerAngles = LookUp();
            }
            if (!manualEndAnimRot)
            {
				tweenRotAnim.to = LookUp();
            }
        }

        void ConfigureToDown()
        {
            if (!manualStartAnimPos)
            {
                transform.localPosition = UpToDown();
            }
            if (!manualEndAnimPos)
            {
                tweenPosAnim.to = -UpToDown();
            }
            if(!manualStartAnimRot)
            {
                transform.localEulerAngles = LookDown();
            }
            if(!manualEndAnimRot)
            {
                tweenRotAnim.to = LookDown();
            }
        }

        /// <summary>
        /// The offset is half the parent's width plus half the image's width, which puts the flare
        /// just beyond the parent's left edge. For example, a parent 200 wide and an image 40 wide
        /// give x = -120, and the end point becomes +120.
        /// </summary>
        Vector3 LeftToRight()
        {
			return -Vector3.right * (parentSprite.localSize.x * 0.5f + image.localSize.x * 0.5f);
        }

        Vector3 RightToLeft()
        {
			return Vector3.right * (parentSprite.localSize.x * 0.5f + image.localSize.x * 0.5f);
        }

        Vector3 DownToUp()
        {
			return -Vector3.up * (parentSprite.localSize.y * 0.5f + image.localSize.y * 0.5f);
        }

        Vector3 UpToDown()
        {
			// This is the vertical counterpart: half the parent's height plus half the image's
			// height, measured upward.
			return Vector3.up * (parentSprite.localSize.y * 0.5f + image.localSize.y *.5f);
        }

        Vector3 LookRight()
        {
            return Vector3.zero;
        }

        Vector3 LookLeft()
        {
            // The rotation is about z only. Left points opposite to right (zero), and up and down
            // are +90 and -90.
            return Vector3.forward * -180.0f;
        }

        Vector3 LookUp()
        {
            return Vector3.forward * 90;
        }

        Vector3 LookDown()
        {
            return Vector3.forward * -90;
        }

		/// <summary>
		/// This snaps the transform to both tween end values and stops the position tween so it
		/// does not keep moving the object.
		/// </summary>
		public override void SkipAnimation ()
		{
			if (tweenPosAnim != null)
			{
				transform.localPosition = tweenPosAnim.to;
				tweenPosAnim.enabled = false;
			}
			if (tweenRotAnim != null)
			{
				transform.localEulerAngles = tweenRotAnim.to;
			}
		}

        void OnDestroy()
        {
            parentSprite = null;
            tweenPosAnim = null;
            tweenRotAnim = null;
        }
    }
}
