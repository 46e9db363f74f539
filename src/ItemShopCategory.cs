/*
 * Holds one shop category button: SetInfo fills its label, sprite and click target and stores a
 * content id that callers read back through ItemShopContentId. Awake disables the component, which
 * only responds to calls.
 */
using UnityEngine;

public class ItemShopCategory: MonoBehaviour
{

	#region Canviar a prefabs
	[SerializeField] private UILabelLocalized labelCategory;
	[SerializeField] private UISprite spriteItem;
	[SerializeField] private UIButtonMessage buttonMessage;
	#endregion
	
	private string itemShopContentId;
	
	private void Awake()
	{
		this.enabled = false;
	}
	
	public void SetInfo(string categoryText, string spriteName, string itemShopContentId, GameObject target)
	{
		labelCategory.text = categoryText;
		spriteItem.spriteName = spriteName;
		this.itemShopContentId = itemShopContentId;
		buttonMessage.target = target;
	}
	
	public string ItemShopContentId
	{
		get { return itemShopContentId; }
	}
	
	private void OnDestroy()
	{
		labelCategory = null;
		spriteItem = null;
		itemShopContentId = null;
	}
}
