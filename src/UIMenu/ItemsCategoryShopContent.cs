/*
 * Shop category list that parents category widgets into a grid and, on a category press, shows the
 * shop's base contents plus the selected category's content while hiding all others. The lists are
 * created in InternalInitialize, so Dealloc and the press handler depend on initialization having
 * run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace  UIMenu
{
	public class ItemsCategoryShopContent : IMenuContent
	{
		List<ItemShopCategory>	itemShopCategoryList;
		List<int>				currentConfigurator;
		
		[SerializeField]
		private	UIGrid				itemsCatContainerGrid;
	
		public ItemsCategoryShopContent ()
		{
		}

		protected override void InternalInitialize()
		{
			itemShopCategoryList	= new List<ItemShopCategory>();
			currentConfigurator		= new List<int>(); 
		}
		
		protected override void InternalActivate()
		{
			gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "ItemsCategoryShopContent";
			}
			
			contentId		= contentIdName.GetHashCode();
		}

		/// <summary>
		/// Resets local position and scale after reparenting so the grid's Reposition lays out
		/// items from a clean transform.
		/// </summary>
		public void AddItemCategory(GameObject go)
		{
			go.transform.parent		= this.itemsCatContainerGrid.gameObject.transform;
			go.transform.localPosition	= Vector3.zero;
			go.transform.localScale		= Vector3.one;
			this.itemsCatContainerGrid.Reposition();
		}
		
		private void OnButtonCategoryPressed(GameObject	sender)
		{
			PlayClick();
			
			ItemShopCategory itemCat = sender.GetComponent<ItemShopCategory>();
		
			// Rebuilt on every press. Example: a ConfShop of [a, b] becomes [a, b, hash(category
			// id)], matching how contents register by hashing their name.
			currentConfigurator.Clear();
			for(int i = 0; i < StaticConf.Game.MenuConfiguratorId.ConfShop.Length; i++)
			{
				currentConfigurator.Add(StaticConf.Game.MenuConfiguratorId.ConfShop[i]);
			}
			
			currentConfigurator.Add(itemCat.ItemShopContentId.GetHashCode());
			
			
			UIController.Menu.ShowContentsAndHideAll(currentConfigurator.ToArray());
		}
		
		/// <summary>
		/// Tears down the base first, then empties and drops both lists; the lists throw if
		/// InternalInitialize never ran.
		/// </summary>
		public override void Dealloc()
		{	
			base.Dealloc();
			itemShopCategoryList.Clear();
			currentConfigurator.Clear();

			itemShopCategoryList	= null;
			currentConfigurator		= null;
		}
	}
}
