/*
 * Shows an item's localised name, icon and description, and falls back to generic texts and a
 * default sprite through ResetDescriptionField. Initialize must run first: it caches the generic
 * texts the reset uses, without which the labels would be set to null, and it hides the warning
 * label.
 */
using UnityEngine;

public class UIInventoryItemDescription : MonoBehaviour
{
#region Components
    [SerializeField]
    private UILabel m_nameLabel;
    
    [SerializeField]
    private UISprite m_image;
    
    [SerializeField]
    private UILabel m_descriptionLabel;
    
    [SerializeField]
	private UILabelLocalized m_warningLabel;
	
	[SerializeField]
	private string m_defaultImageName;
#endregion

    private InventoryItem m_focusedItem;

#region Strings
	private string m_defaultNameText;
	private string m_defaultDescriptionText;
#endregion

	public void Initialize()
	{
		this.m_defaultNameText = LanguageLabelManager.Instance().GetText("Inventory-GenericNameKey");
		this.m_defaultDescriptionText = LanguageLabelManager.Instance().GetText("Inventory-GenericDescriptionKey");
        this.EnableWarning(false);
	}
	
	public void SetDescription(string i_itemNameKey, string i_uiSpriteName, string i_descriptionKey)
	{
	    // The name and description arrive as localisation keys and are translated here; the sprite
	    // name is used as given.
	    this.m_nameLabel.text = LanguageLabelManager.Instance().GetText(i_itemNameKey);
	    this.m_image.spriteName = i_uiSpriteName;
	    this.m_descriptionLabel.text = LanguageLabelManager.Instance().GetText(i_descriptionKey);
	}

    public void EnableWarning(bool i_isWarningEnabled)
    {
        this.m_warningLabel.gameObject.SetActive(i_isWarningEnabled);
    }
	
	/// <summary>
	/// Shows the already translated default texts and the default image.
	/// </summary>
	public void ResetDescriptionField()
	{
        this.m_nameLabel.text = this.m_defaultNameText;
        this.m_image.spriteName = this.m_defaultImageName;
        this.m_descriptionLabel.text = this.m_defaultDescriptionText;
	}
}
