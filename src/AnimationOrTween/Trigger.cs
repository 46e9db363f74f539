namespace AnimationOrTween 
{
	/// <summary>
	/// Target options for the Trigger callback.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Trigger the targets when the button is clicked.
		/// </summary>

		OnClick,

		/// <summary>
		/// Trigger the targets when the cursor hovers over the button.
		/// </summary>

		OnHover,

		/// <summary>
		/// Trigger the targets on button press and release.
		/// </summary>

		OnPress,

		/// <summary>
		/// Trigger the target when the cursor hovers over the button.
		/// </summary>

		OnHoverTrue,

		/// <summary>
		/// Trigger the target when the cursor moves off of the button.
		/// </summary>

		OnHoverFalse,

		/// <summary>
		/// Trigger the target when the button is pressed.
		/// </summary>

		OnPressTrue,

		/// <summary>
		/// Trigger the target when the button is released.
		/// </summary>

		OnPressFalse,

		/// <summary>
		/// Trigger the targets when the button's value gets toggled.
		/// </summary>

		OnActivate,

		/// <summary>
		/// Trigger the targets when the button's value gets toggled to 'true'.
		/// </summary>

		OnActivateTrue,

		/// <summary>
		/// Trigger the targets when the button's value gets toggled to 'false'.
		/// </summary>

		OnActivateFalse,

		/// <summary>
		/// Trigger the target when the button is double-clicked.
		/// </summary>

		OnDoubleClick,

		/// <summary>
		/// Trigger the targets when the button gets selected.
		/// </summary>

		OnSelect,

		/// <summary>
		/// Trigger the target when the button gets selected and the button's value is 'true'.
		/// </summary>

		OnSelectTrue,

		/// <summary>
		/// Trigger the target when the button gets selected and the button's value is 'false'.
		/// </summary>

		OnSelectFalse,
	}
}
