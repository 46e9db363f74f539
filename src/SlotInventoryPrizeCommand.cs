/*
 * Parameter type for the inventory prize command, holding an inventory item name and an Inventory
 * reference through plain properties.
 */
using UnityEngine;

public class SlotInventoryPrizeCommandParam : PrizeCommandParam
{
	private string m_inventoryItemName;
	private Inventory m_inventory;

	public string inventoryItemName
	{
		get {return m_inventoryItemName;}
		set {m_inventoryItemName = value;}
	}

	
	public Inventory inventory
	{
		get {return m_inventory;}
		set {m_inventory = value;}
	}
}

public class SlotInventoryPrizeCommand : PrizeCommand
{
	public override void Execute ()
	{
	}
}
