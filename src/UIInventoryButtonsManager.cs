/*
 * Drives the inventory's equip, remove and buy buttons. It shows or hides them, enables or
 * disables them, switches the equip label between two localised texts, and turns each click into
 * an inventory action. Each action goes through one InventoryCommandConcrete built around the
 * receiver passed to Initialize. Initialize must run before any click or SwitchEquipText, since
 * both use the command and the texts it creates.
 */
using FootballManagement;
using UnityEngine;

public class UIInventoryButtonsManager : MonoBehaviour
{
    private InventoryCommandInterface m_command;

	#region Components
	[SerializeField]
    private UIButton m_equipButton;

    [SerializeField]
    private UILabel m_equipLabel;
	
    [SerializeField]
    private UIButton m_removeButton;

    [SerializeField]
    private UIButton m_buyButton;
	
	[SerializeField]
	private UILabel m_buyPriceLabel;
	#endregion
	
	#region Strings
	private string m_equipText;
	private string m_unequipText;
	#endregion
	
#region Properties
	public string buyPriceLabel{set{this.m_buyPriceLabel.text = value;}}
	#endregion
	
	public void Initialize(InventoryCommandReceiverInterface i_receiver)
	{	
		this.m_command = new InventoryCommandConcrete(i_receiver);
		// The texts are looked up and upper-cased once, here, so later label switches reuse these
		// cached strings.
		this.m_equipText = LanguageLabelManager.Instance().GetText("Inventory-EquipKey").ToUpper();
		this.m_unequipText = LanguageLabelManager.Instance().GetText("Inventory-UnquipKey").ToUpper();
		this.m_equipLabel.text = this.m_equipText;
	}
	
	public void SwitchEquipText(bool i_showEquip)
	{
		this.m_equipLabel.text = (i_showEquip)? m_equipText: m_unequipText;
	}
	
    public void SetEquipButtonEnabled(bool i_enableButton)
    {
        this.SetButtonEnabled(i_enableButton, this.m_equipButton);
    }
    
    public void SetRemoveButtonEnabled(bool i_enableButton)
    {
        this.SetButtonEnabled(i_enableButton, this.m_removeButton);
    }
    
    public void SetBuyButtonEnabled(bool i_enableButton)
    {
        this.SetButtonEnabled(i_enableButton, this.m_buyButton);
    }
    
    /// <summary>
    /// Both the button state and its collider are switched, so a disabled button also stops
    /// receiving collider-based input.
    /// </summary>
    private void SetButtonEnabled(bool i_enableButton, UIButtonColor ow_button)
    {
        ow_button.isEnabled = i_enableButton;
        ow_button.collider.enabled = i_enableButton;
    }
    
    
    
    public void ShowEquipButton(bool i_showButton)
    {
        this.ShowButton(i_showButton, this.m_equipButton);
    }
    
    public void ShowRemoveButton(bool i_showButton)
    {
        this.ShowButton(i_showButton, this.m_removeButton);
    }
    
    public void ShowBuyButton(bool i_showButton)
    {
        this.ShowButton(i_showButton, this.m_buyButton);
    }
    
    /// <summary>
    /// Hiding deactivates the whole GameObject, unlike SetButtonEnabled, which leaves the button
    /// visible.
    /// </summary>
    private void ShowButton(bool i_showButton, UIButtonColor ow_button)
    {
        ow_button.gameObject.SetActive( i_showButton );
    }



    public void ClickEquip()
    {
        // No item is passed with these actions. SetAction is called before every Execute because
        // all three buttons share one command object, and it keeps the last action set.
        this.m_command.SetAction(InventoryActionEnum.TOGGLE_SELECTED_EQUIP, null);
        this.m_command.Execute();
    }
    
    public void ClickRemove()
    {
        this.m_command.SetAction(InventoryActionEnum.REMOVE_SELECTED_ITEM, null);
        this.m_command.Execute();
    }
    
    public void ClickBuy()
    {
        this.m_command.SetAction(InventoryActionEnum.BUY_THREE_SLOTS, null);
        this.m_command.Execute();
    }
}
