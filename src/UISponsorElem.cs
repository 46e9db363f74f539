/*
 * One sponsor cell. SetInfo writes the name, sprite and money text; SetActive shows the cell at
 * full alpha when active and at half alpha otherwise.
 */
using UnityEngine;

public class UISponsorElem : MonoBehaviour
{
	[SerializeField]
	private UISprite icon;

	[SerializeField]
	private UILabel mName;

	[SerializeField]
	private UILabel bonus;

	[SerializeField]
	private UIWidgetAlpha alpha;
	
	public void SetInfo(string iID, string iName, string money, string spriteName)
	{
		this.mName.text = iName;
		this.icon.spriteName = spriteName;
		this.bonus.text = money;
    }

	public void SetActive(bool iOnOff)
	{
		this.alpha.Alpha = ((!iOnOff) ? 0.5f : 1f);
	}
}
