using System;
using UnityEngine;

namespace Multiplayer
{
	/// <summary>
	/// The button of one online mode: a click tells the listener which mode was chosen.
	/// </summary>
	public class UIMultiplayerMode : MonoBehaviour
	{
		[SerializeField]
		private MultiplayerModeType modeType;

		private Action<MultiplayerModeType> onModeSelected;

		public void Initialize(Action<MultiplayerModeType> onSelected)
		{
			onModeSelected = onSelected;
		}

		/// <summary>
		/// Sent by the UI when the button is clicked.
		/// </summary>
		void OnClick()
		{
			if (onModeSelected != null)
			{
				onModeSelected(modeType);
			}
		}
	}
}
