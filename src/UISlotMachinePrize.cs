using UnityEngine;

/// <summary>
/// One row of the slot machine prize list: icon and description, greyed once the prize is no
/// longer available.
/// </summary>
public class UISlotMachinePrize : MonoBehaviour
{
	[SerializeField]
	private UILabel description;
	[SerializeField]
	private UISprite icon;
	[SerializeField]
	private UISprite spriteBg;

	public Color availableColor = Color.white;
	public Color wonColor = Color.gray;

	public void SetInfo(string iIconName, string iDescription)
	{
		icon.spriteName = iIconName;
		description.text = iDescription;
	}

	public void UpdateColor(bool available)
	{
		spriteBg.color = available ? availableColor : wonColor;
	}

	/// <summary>
	/// Rows scrolled out of view are switched off.
	/// </summary>
	public void SetEnabled(bool iOnOff)
	{
		spriteBg.enabled = iOnOff;
		icon.enabled = iOnOff;
		description.enabled = iOnOff;
	}
}
