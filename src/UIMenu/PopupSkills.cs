/*
 * A skills popup built on the choose popup. Activation initialises the skill manager, colours the
 * play button from its adequacy colour, shows the object and loops the popup animation back and
 * forth. Deactivation stops the animation before the base hides the popup. Yes records the button
 * type and calls RaiseCallback at once with contentIdName.
 */
using UnityEngine;
using FootballManagement;
using StaticConf;

namespace UIMenu
{
	public class PopupSkills : PopupMessageChoose
	{
		[SerializeField]
		private UISkillInfoManager skillsManager;

		[SerializeField]
		private UIButtonOnPressedColor buttonPlay;

		[SerializeField]
		private Animation popupAnimation;

		protected override void InternalInitialize()
		{
		}

		protected override void InternalPopUpActivate()
		{
			skillsManager.Initialize();

			UpdateButtonPlayColor();

			gameObject.SetActive(true);
			popupAnimation.wrapMode = WrapMode.PingPong;
			popupAnimation.Play();
		}

		protected override void InternalPopUpDeactivate()
		{
			popupAnimation.Stop();
			base.InternalPopUpDeactivate();
		}

		protected override void RegisterMenuContentId()
		{
			contentId = contentIdName.GetHashCode();
		}

		public override void Dealloc()
		{
			base.Dealloc();
		}
		
		private void UpdateButtonPlayColor()
		{
			buttonPlay.SetColor( skillsManager.GetAdequasyColor() );
		}

		protected override void YesPressedAction()
		{
			this.buttonType = BUTTON_TYPE.BUTTON_TYPE_YES;
			RaiseCallback( contentIdName );
		}
	}
}
