/*
 * Level-up screen that reads the main player's last ended match consequences on each activation.
 * It shows the new level, feeds a localized "Level N" caption to the share button, and fills the
 * gold, skill and unlocked-item widgets. It has no atlas of its own, and dismissing it hides it by
 * its content id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using FootballManagement;

namespace UIMenu
{
	public class LevelUpMenuContent : IMenuContent
	{
		#region Fields
		
		[SerializeField]
		private UILabel			labelLevelValue;
		
		[SerializeField]
		private UILabel			labelGoldValue;
		
		[SerializeField]
		private UILabel			labelSkillValue;
		
		[SerializeField]
		private UISprite		spriteSkill;
		
		[SerializeField]
		private UILabelLocalized	labelItemAvailable;
		
		[SerializeField]
		private UISprite		spriteItemUnlock;
		
		[SerializeField]
		private ShareButtonContent	shareButton;
		#endregion
		
		#region IMenuContent members

		protected override void InternalUnLoadTexture()
		{
		}
		
		protected override void InternalLoadTexture()
		{
		}
		
		protected override bool InternalLoadTextureCondition()
		{
			return false;
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "LevelUpMenuContent";
			}
			
			contentId = contentIdName.GetHashCode();
		}
		
		protected override void InternalInitialize()
		{
		}
		
		protected override void InternalActivate()
		{
			InitializeUI();
			gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
		}
		
		private void InitializeUI()
		{
			// Read at activation, so it reflects whatever match ended most recently.
			EndMatchPlayerConsequences rewards	= ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
			ItemsShopCategoryInfo catInfo		= new ItemsShopCategoryInfo();
			
			catInfo.Load();
			this.labelLevelValue.text			= rewards.newLevelConsequences.newLevel.ToString();
			this.shareButton.Set(LanguageLabelManager.Instance().GetText("Level")+" "+rewards.newLevelConsequences.newLevel.ToString(), string.Empty);

			//DINERO
			this.SetUpGold(rewards);
			
			//SKILLS
			this.SetUpSkill(rewards);
			
			//Items Available
			this.SetUpItem(rewards, catInfo);
		}
		
		private void SetUpGold(EndMatchPlayerConsequences rewards)
		{
			int goldModifier 		  = rewards.newLevelConsequences.goldModifier;
			
			// Example: 50 shows "+50"; zero or a negative modifier shows nothing.
			this.labelGoldValue.text	= goldModifier > 0?"+"+goldModifier.ToString(): string.Empty;
		}
		
		private void SetUpSkill(EndMatchPlayerConsequences rewards)
		{
			Dictionary<PlayerData.PlayerFootballSkill, int>	skillModifier =  rewards.newLevelConsequences.skillsModified;

			// Each pass overwrites the text, so the label ends with the last value the dictionary
			// enumerates.
			foreach(int modifier in skillModifier.Values)
			{
				this.labelSkillValue.text	= modifier.ToString();
			}
			
			if(skillModifier.Count == 0)
			{
				this.labelSkillValue.text	= string.Empty;
			}
			
			// The skill icon is shown only when at least one skill changed.
			this.spriteSkill.enabled		= skillModifier.Count > 0;
		}
		
		private void SetUpItem(EndMatchPlayerConsequences rewards, ItemsShopCategoryInfo catInfo)
		{
			List<PlayerItemData>	playerItemData	= rewards.newLevelConsequences.newPurchaseableItems;
			
			// Null and empty lists both hide the label and the icon.
			if(playerItemData != null && playerItemData.Count > 0)
			{
				this.labelItemAvailable.enabled		= true;
				this.spriteItemUnlock.enabled		= true;
			}
			else
			{
				this.labelItemAvailable.enabled		= false;
				this.spriteItemUnlock.enabled		= false;
			}
			
			
		}
		
		/// <summary>
		/// Matches the category by parsing its itemType string into ItemType, then the item by ID,
		/// and returns that item's atlas name; it returns null when nothing matches. Enum.Parse
		/// throws on a string that is not an ItemType name.
		/// </summary>
		private string GetCurrentAtlasFromId(PlayerItemData itemData, ItemsShopCategoryInfo catInfo)
		{
			for(int i = 0; i < catInfo.itemsCategoryInfo.Count; i++)
			{
				ItemType iType = (ItemType)Enum.Parse(typeof(ItemType), catInfo.itemsCategoryInfo[i].itemType);
				if(iType == itemData.Type)
				{
					List<ItemsShopCategoryInfo.ItemsInfo> iInfo = catInfo.itemsCategoryInfo[i].itemInfo;
					
					for(int j = 0; j < iInfo.Count; j++)
					{
						if(iInfo[j].itemId == itemData.ID)
						{
							return iInfo[j].itemShopAtlas;
						}
					}
				}
			}
			
			return null;
		}
		
		private void OnLevelUpDismiss()
		{
			PlayClick();
			UIController.Menu.HideContents(contentId);
		}
		#endregion
		
		public override void Dealloc()
		{
			base.Dealloc();
		}
	}
}
