/*
 * A draggable inventory item that reports clicks, drag starts and drops to the inventory as
 * command actions. A drop never moves the item itself: it is put back under its original parent.
 * The source and target grid types decide which equip toggles are sent. Initialize must run before
 * any interaction, because every handler uses the command it creates.
 */
using System;
using UnityEngine;

[Serializable]
public class UIInventoryItem : UIDragDropItem
{
    [SerializeField]
    private bool m_isEquipped;
    
    [SerializeField]
    private UILabelLocalized m_equippedLabel;
    
    // Command
	private InventoryCommandInterface m_command;
    private Vector3 m_resetVector;
    
#region Properties

    public bool isTaggedEquipped
    {
        get
        {
            return this.m_isEquipped;
        }
        set
        {
            this.m_isEquipped = value;
			// An equipped item loses its collider, so it can no longer be clicked or dragged, and
			// it shows the equipped label.
			this.collider.enabled = !value;
            this.m_equippedLabel.enabled = value;
        }
    }

#endregion

	public void Initialize(InventoryCommandReceiverInterface i_receiver)
	{
        // A high depth draws the label above widgets with lower depth.
        m_equippedLabel.depth = 5000;
        this.m_command = new InventoryCommandConcrete(i_receiver);
        this.m_resetVector = new Vector3(0, 0, 0);
	}
	
    public void ClickAction()
    {
        this.m_command.SetAction(InventoryActionEnum.TOGGLE_SELECTION, this);
		this.m_command.Execute();
    }
    
    protected override void OnDragDropStart()
    {
        // The selection is sent before the base drag starts.
        this.m_command.SetAction(InventoryActionEnum.SELECT_ITEM, this);
		this.m_command.Execute();
        base.OnDragDropStart();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        // mParent is captured before and after the base release, which may reparent the item to
        // the drop surface. The item is then returned to the saved parent at local position zero.
        Transform t_parentTransf = this.mParent;
        
        base.OnDragDropRelease(surface);
        
        Transform t_currentParentTransf = this.mParent;
        
        base.transform.parent = t_parentTransf;
        base.transform.localPosition = this.m_resetVector;
		
		// Grid types are read from the grandparent, the grid that holds the slot. Both the old and
		// the new slot must sit under a UIInventoryGridType, or this throws
		// NullReferenceException.
		UIInventoryGridType.GridType t_gridFromPosition = t_parentTransf.parent.GetComponent<UIInventoryGridType>().gridType;
		UIInventoryGridType.GridType t_gridToPosition = t_currentParentTransf.parent.GetComponent<UIInventoryGridType>().gridType;

		// This action is set up front for the plain cases. A drop within the same grid matches no
		// inner case and executes nothing.
		this.m_command.SetAction(InventoryActionEnum.TOGGLE_SELECTED_EQUIP, null);
        switch(t_gridFromPosition)
        {
			case UIInventoryGridType.GridType.Equipment:
                
                switch (t_gridToPosition)
                {
					case UIInventoryGridType.GridType.Inventory:
						this.m_command.Execute();
                        break;
                }
                break;
            
			case UIInventoryGridType.GridType.Inventory:
                
                switch (t_gridToPosition)
                {
					case UIInventoryGridType.GridType.Equipment:
                        // An occupied target slot is detected by its first child being active.
                        // That item is toggled first, then the action is reset to
                        // TOGGLE_SELECTED_EQUIP, because the command keeps the last action set,
                        // and the dragged item is toggled.
                        if (t_currentParentTransf.GetChild(0).gameObject.activeSelf)
                        {
                            UIInventoryItem t_uiItemOtherPos = t_currentParentTransf.GetChild(0).gameObject.GetComponent<UIInventoryItem>();
							this.m_command.SetAction(InventoryActionEnum.TOGGLE_EQUIP, t_uiItemOtherPos);
                            this.m_command.Execute();
							
							this.m_command.SetAction(InventoryActionEnum.TOGGLE_SELECTED_EQUIP, null);
							this.m_command.Execute();
                        }
                        else
                        {
                            this.m_command.Execute();
                        }
                        break;
                }
                break;
        }
    }
	
}
