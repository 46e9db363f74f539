/*
 * Tags a grid container as the inventory or the equipment grid, so a dropped item can tell which
 * grid it left and which it entered.
 */
using UnityEngine;

public class UIInventoryGridType : MonoBehaviour
{
	public enum GridType
	{
		Inventory,
		Equipment
	}
	
	[SerializeField]
	private GridType m_gridType;
	
	public GridType gridType{get{return this.m_gridType;}}
}
