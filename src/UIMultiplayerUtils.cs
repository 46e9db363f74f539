using UIMenu;

/// <summary>
/// Helpers shared by the multiplayer menus.
/// </summary>
public static class UIMultiplayerUtils
{
	/// <summary>
	/// Covers the screen with the plain message popup while a multiplayer operation runs. The lock
	/// holds until that popup has closed.
	/// </summary>
	public static class LockScreen
	{
		private static readonly int LockScreenID = "UIMultiplayerUtils.LockScreen".GetHashCode();

		/// <summary>
		/// Shows the popup with the texts of the two label keys (message, button). Returns false,
		/// showing nothing, while the screen is already locked.
		/// </summary>
		public static bool Lock(string messageKey, string resultKey)
		{
			if (LockComponents.Instance.IsAlreadyLockedBy(LockScreenID))
			{
				return false;
			}

			LockComponents.Instance.Lock(LockScreenID);
			UIController.Menu.ShowPopup("PopupContent".GetHashCode(), new PopupMessageParam()
			{
				message = LanguageLabelManager.Instance().GetText(messageKey),
				result = LanguageLabelManager.Instance().GetText(resultKey),
				callBackOnDisactivate = () => LockComponents.Instance.Unlock(LockScreenID)
			});
			return true;
		}
	}
}
