/*
 * Listens to the commentary engine and adds a CommentaryItem row to the commentary menu's grid for
 * each message. When the resource manager has no free object, it reuses the oldest row. If the new
 * row lands outside the visible clip region, a SpringPanel scrolls it into view. It remembers the
 * row for the human player's injury. That row's flashing stops when the next message arrives or
 * when a Medikit consumable is updated. Init must run before any message, because it sets the menu
 * and the subscriptions. OnDestroy removes both subscriptions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Commentary;

public class CommentaryStream : MonoBehaviour, IObserver<CommentaryEngineToStream>
{
    /// <summary>
    /// Strength passed to SpringPanel.Begin when scrolling a new row into view.
    /// </summary>
    private const float SPRING_STRENGTH = 3.2f;
	private IDisposable CommEngUnsubscriber;

	/// <summary>
	/// Set by AddElement for HumanInjured events; cleared on the next message or on a Medikit
	/// update.
	/// </summary>
	private CommentaryItem mHumanInjuryItem;

	[SerializeField]
	private UIAtlas iconsAtlas;

    private UIMenu.CommentaryMenuContent commentaryMenu;

	/// <summary>
	/// All rows in creation order, oldest first; 200 is only the starting capacity.
	/// </summary>
	private List<GameObject> commentaryItems = new List<GameObject>(200);
	private int commentaryItemsCount = 0;
    
	public void OnNext(CommentaryEngineToStream nDatas)
	{
		// Stops the earlier injury flash before the new row is added; if the new row is itself
		// HumanInjured, it becomes the tracked row again.
		if(this.mHumanInjuryItem != null)
		{
			this.mHumanInjuryItem.DeactivateFlashing();
			this.mHumanInjuryItem = null;
		}
		
		this.AddElement(nDatas);
	}

	/// <summary>
	/// Completion and error notifications are ignored.
	/// </summary>
	public void OnCompleted()
	{}
	
	public void OnError(Exception error)
	{}
	
	void Awake()
	{
		// No per-frame work; everything here is event driven.
		base.enabled = false;
	}

	public void Init(IObservable<CommentaryEngineToStream> observable)
	{
		// The menu content is looked up by the hash code of its name string.
		this.commentaryMenu = UIController.Menu.GetMenuContent<UIMenu.CommentaryMenuContent>("CommentaryMenuContent".GetHashCode());
        this.CommEngUnsubscriber = observable.Subscribe(this);
		// Removed again in Dispose with the same handler.
		FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.OnConsumableUpdate += HandleOnConsumableUpdate;
	}

	void OnDestroy()
	{
		this.Dispose();

		this.commentaryMenu = null;
		
		this.iconsAtlas = null;
	
		this.commentaryItems.Clear();
	}
	
	private void Dispose()
	{
		FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.OnConsumableUpdate -= HandleOnConsumableUpdate;

		// Guarded so a stream that never ran Init can still be destroyed.
		if(this.CommEngUnsubscriber != null)
		{
			this.CommEngUnsubscriber.Dispose();
			this.CommEngUnsubscriber = null;
		}
	}

	void HandleOnConsumableUpdate (FootballManagement.PlayerData.ConsumableUpdateType updateType, int consumableId)
	{
		// updateType is not checked, so any kind of update to a Medikit ends the injury flash.
		FootballManagement.ConsumableData data = FootballManagement.ManagementDataManager.GetInstance().GetConsumableById(consumableId);
		FootballManagement.ConsumableType type = data.Type;

		if(type == FootballManagement.ConsumableType.Medikit)
		{
			if(this.mHumanInjuryItem != null)
			{
				this.mHumanInjuryItem.DeactivateFlashing();
				this.mHumanInjuryItem = null;
			}
		}
	}

	private GameObject createCommItemGO()
	{
		// A null result falls back to recycling commentaryItems[0], which requires at least one
		// earlier row. It is removed and added again at the end, so the list stays ordered oldest
		// to newest.
		GameObject retGO = MatchResourcesManager.Instance.GetObjectByID("CommentaryItem");
		
		if(retGO == null)
		{
			retGO = this.commentaryItems[0];
			this.commentaryItems.RemoveAt(0);
		}

		// The counter starts at 0, so the first row is named "0th Commentary event".
		retGO.name = this.commentaryItemsCount + "th Commentary event";
		retGO.transform.parent = this.commentaryMenu.commGridMgr.GridTransform;
		retGO.transform.localScale = Vector3.one;
		retGO.transform.localPosition = this.commentaryMenu.commGridMgr.GridTransform.localPosition;
		retGO.SetActive(true);
		
		this.commentaryItemsCount++;
		this.commentaryItems.Add(retGO);

		return retGO;
	}

	private void AddElement(CommentaryEngineToStream nDatas, bool lastOnTop = false)
	{
		GameObject commItem = this.createCommItemGO();
		CommentaryItem comItem = commItem.GetComponent<CommentaryItem>();
		
		// NoEvent, Injury and HumanInjured rows get neither icon nor minute. Other events show
		// their minute, and an icon only when IconName has an entry for the event.
		switch(nDatas.EventEnum)
		{ 
		    case CommentaryUtils.MatchEvent.Enumer.NoEvent: // normal description, no special icon and no minute
			case CommentaryUtils.MatchEvent.Enumer.Injury:
		    case CommentaryUtils.MatchEvent.Enumer.HumanInjured:
			{
				comItem.SetupParams(nDatas.LabelText, nDatas.TeamCol, nDatas.FXParam);
			}break;
			
			default:
			{
        if(!CommentaryUtils.GetInstance().IconName.ContainsKey(nDatas.EventEnum))
          comItem.SetupParams(nDatas.LabelText, nDatas.TeamCol, nDatas.FXParam, nDatas.Minute);
        else
				  comItem.SetupParams(nDatas.LabelText, nDatas.TeamCol, nDatas.FXParam, iconsAtlas,
                    CommentaryUtils.GetInstance().IconName[nDatas.EventEnum], nDatas.Minute);
			}break;
		}
        // The grid places the row first, so the clip test below reads its final local position.
        this.commentaryMenu.commGridMgr.AddElementAndAdaptScrollBar(commItem, lastOnTop);
		
		UIPanel clipPanel = this.commentaryMenu.commGridMgr.ClipPanel;
		Transform clipPanelTransf = this.commentaryMenu.commGridMgr.ScrollViewTransf;
		// The visible band is centred on baseClipRegion.y plus clipOffset.y, with half height
		// w*0.5 widened by the y softness. Example: centre 0, w 400, softness 10 means rows above
		// 210 or below -210 trigger a scroll.
		if( commItem.transform.localPosition.y > clipPanel.baseClipRegion.y + clipPanel.clipOffset.y
			+ (clipPanel.clipSoftness.y + clipPanel.baseClipRegion.w * 0.5f)
			|| commItem.transform.localPosition.y < clipPanel.baseClipRegion.y + clipPanel.clipOffset.y
			- (clipPanel.clipSoftness.y + clipPanel.baseClipRegion.w * 0.5f)
			)
		{
			float correction = 0;
			if( commItem.transform.localPosition.y > clipPanel.baseClipRegion.y + clipPanel.clipOffset.y
				+ (clipPanel.clipSoftness.y + clipPanel.baseClipRegion.w * 0.5f))
			{
				// Moves the panel so the row sits on the top edge, softness excluded. Example:
				// centre 0, half height 200, row at 250 gives a correction of -50.
				correction = clipPanel.baseClipRegion.y + clipPanel.clipOffset.y + clipPanel.baseClipRegion.w * 0.5f
						- commItem.transform.localPosition.y;
			}
			else if( commItem.transform.localPosition.y < clipPanel.baseClipRegion.y + clipPanel.clipOffset.y
				- (clipPanel.clipSoftness.y + clipPanel.baseClipRegion.w * 0.5f))
			{
				// Same for the bottom edge. Example: centre 0, half height 200, row at -260 gives
				// a correction of 60.
				correction = clipPanel.baseClipRegion.y + clipPanel.clipOffset.y - clipPanel.baseClipRegion.w * 0.5f
						- commItem.transform.localPosition.y;
			}
			
			SpringPanel.Begin(clipPanelTransf.gameObject,
				clipPanelTransf.localPosition + Vector3.up * correction,
				CommentaryStream.SPRING_STRENGTH);
		}
		
		// activates the flashing effect
		if(nDatas.FXParam != null)
		{
			// Enabling runs CommentaryItem.OnEnable, which restarts its timers; flashing is not
			// looped here.
			comItem.enabled = true;
		}
		
		// remembers the item of the human player's injury
		if(nDatas.EventEnum == CommentaryUtils.MatchEvent.Enumer.HumanInjured)
		{
			this.mHumanInjuryItem = comItem;
		}
	}
	
	/// <summary>
	/// Creates a new row copying another item's content; no scroll correction or flashing is
	/// applied.
	/// </summary>
	private void AddElement(CommentaryItem commItem, bool lastOnTop)
	{
		GameObject go = this.createCommItemGO();
		CommentaryItem comItem = go.GetComponentInChildren<CommentaryItem>();
		comItem.CloneDatas(commItem);
        this.commentaryMenu.commGridMgr.AddElementAndAdaptScrollBar(go, lastOnTop);
	}
	
	private void AddElement(GameObject nElement, bool lastOnTop)
	{
        this.commentaryMenu.commGridMgr.AddElementAndAdaptScrollBar(nElement, lastOnTop);
	}

	private void RemoveElement(GameObject nElement)
	{
		this.commentaryMenu.commGridMgr.RemoveElement(nElement);
	}
}
