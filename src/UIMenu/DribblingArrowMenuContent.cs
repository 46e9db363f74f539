/*
 * Shows a left or right gesture icon for a dribble. When the content is deactivated, it plays a
 * success or failure animation on that icon instead of hiding at once. Callers pick the side and
 * icon with SetGestureIcon, and the outcome with SetSuccess, before deactivation.
 * InternalDeactivate then tints the chosen sprite and plays the chosen clip, and the animation
 * event dispatchers hide the object when the clip finishes.
 */
using UnityEngine;

namespace UIMenu
{
    public class DribblingArrowMenuContent : IMenuContent
	{		
		#region Editor
		[SerializeField]
		private UISprite					gestureLeft;
		
		[SerializeField]
		private UISprite					gestureRight;
		
		[SerializeField]
		private Animation					animationGestureLeft;
		
		[SerializeField]
		private Animation					animationGestureRight;
		
		[SerializeField]
		private AnimationEventDispatcher	animationEventGestureLeft;

		[SerializeField]
		private AnimationEventDispatcher	animationEventGestureRight;
	#endregion

		#region Const
		private readonly string				animationSuccessName = "DribblingSuccess";
		private readonly string				animationErrorName = "DribblingWrong";

		#endregion
		
		#region Variables
		/// <summary>
		/// Side chosen by SetGestureIcon. PlayAnimationGesture uses these, so SetGestureIcon must
		/// run before the first deactivation.
		/// </summary>
		private Animation currAnimation = null;
		private UISprite currSprite     = null;

		private Color   finalSpriteColor;
		/// <summary>
		/// Set by SetSuccess and cleared after each play, so a result plays at most once. With no
		/// result set, deactivation only applies finalSpriteColor.
		/// </summary>
		private string  currAnimName    = string.Empty;
		#endregion

		#region loadContentMethods
		
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("DribblingArrowMenuContent");
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("DribblingArrowMenuContent", OnTextureLoadRequestCompleted);
		}
		#endregion

		#region MenuContent implementation
		
		protected override void InternalInitialize()
		{
			animationEventGestureLeft.SetAnimationEvent(OnAnimationGestureFinished);
			animationEventGestureRight.SetAnimationEvent(OnAnimationGestureFinished);
		}

		protected override void InternalActivate()
		{
			Reset();
			this.gameObject.SetActive(true);
		}

		protected override void InternalDeactivate()
		{
			// Deactivation does not hide the object here. Hiding happens in
			// OnAnimationGestureFinished, when the clip's event fires.
			PlayAnimationGesture();
		}

		protected override void RegisterMenuContentId()
		{
            if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "DribblingArrowMenuContent";
            }
			this.contentId = this.contentIdName.GetHashCode();
		}
		#endregion
		
		#region ProtectedMethods
		public void SetGestureIcon(string iconName, DribblingInfo.DRIBBLING_CORRECT_DIRECTION dribblingDirection)
		{	

			// Right is the default, so any direction other than LEFT shows the right icon. Both
			// sprites receive the icon name, but only the chosen one is active.
			bool leftActive = false;
			currSprite = gestureRight;
			currAnimation = animationGestureRight;
			if(dribblingDirection == DribblingInfo.DRIBBLING_CORRECT_DIRECTION.LEFT)
			{
				leftActive = true;
				currSprite = gestureLeft;
				currAnimation = animationGestureLeft;
			}

			gestureLeft.spriteName = iconName;
			gestureRight.spriteName = iconName;

			gestureLeft.gameObject.SetActive(leftActive);
			gestureRight.gameObject.SetActive(!leftActive);
		}
		
		private void OnAnimationGestureFinished()
		{
			this.gameObject.SetActive(false);
		}

		private void PlayAnimationGesture()
		{
			currSprite.color = finalSpriteColor;
            if (currAnimName != string.Empty)
            {
                currAnimation.Play(currAnimName);
            }
			currAnimName = string.Empty;
        }
		
		public void SetSuccess(bool success)
		{
            currAnimName = success ? animationSuccessName : animationErrorName;
			finalSpriteColor = success ? StaticConf.Game.UIColorPreset.buttonGreenColor : StaticConf.Game.UIColorPreset.stampFailureColor;
		}

		private void Reset()
		{
			// Resets both sprites to white, undoing the tint left by the previous result.
			gestureRight.color = gestureLeft.color = Color.white;
		}
		#endregion

		#region Dealloc
		
		public override void Dealloc()
		{
			base.Dealloc();
		}
		#endregion
	}
}
