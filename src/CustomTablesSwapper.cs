/*
 * Switches between a ranking table and a calendar table: it shows one, hides the other, and puts
 * each button into the opposite state of its table. The ranking table is shown on Start and again
 * each time the component is re-enabled after that. Init hooks the calendar tutorial event so that
 * its indicator at indicatorTransf opens the calendar table.
 */
using UnityEngine;
using FootballManagement;
using LifeEvents;

public class CustomTablesSwapper : MonoBehaviour {
	#region serialize fields
	[SerializeField] private CalendarChampsTableConfigurator calendarTable;
	[SerializeField] private RankingChampsTableConfigurator rankingTable;
	
	[SerializeField] private UIButtonConfigurator calendarButton;
	[SerializeField] private UIButtonConfigurator rankingButton;
	#endregion
	
	#region cached vars
	private bool initialized;
	
	[SerializeField]
	private Transform indicatorTransf;
	
	private EventTutorialCalendar calendarEvent;
	#endregion
	
	void Awake() {
	}
	
	/// <summary>
	/// initialized stays false until Start, so the first OnEnable, which Unity runs before Start,
	/// leaves the tables alone.
	/// </summary>
	void OnEnable() {
		if(initialized) {
			enableRankingTable();
		}
	}
	
	void Start() {
		enableRankingTable();
		
		initialized = true;
	}
	
	public void Init() {
		calendarEvent = LifeEventsManager.Instance.GetEventById("EventTutorialCalendar") as EventTutorialCalendar;
		
		
		
		if(calendarEvent != null) {
			IndicatorInfo indicatorInfo = new IndicatorInfo(indicatorTransf, enableCalendarTable);
			calendarEvent.AddOrReplaceIndicator(indicatorInfo, 0);
		}
	}
	
	public void enableRankingTable() {
		SetRankingEnableState(true);
		SetCalendarEnableState(false);
	}
	public void enableCalendarTable() {
		SetRankingEnableState(false);
		SetCalendarEnableState(true);
	}
	
	/// <summary>
	/// A table's button is made inactive while that table is shown, and active while it is hidden.
	/// </summary>
	private void SetCalendarEnableState(bool nState) {
		calendarTable.MakeActive(nState);
		calendarButton.setActiveState(!nState);
	}
	
	private void SetRankingEnableState(bool nState) {
		rankingTable.MakeActive(nState);
		rankingButton.setActiveState(!nState);
	}

	public void Dealloc() {
		if(calendarEvent != null) {
			calendarEvent.Reset();
		}
	}
	
	void OnDestroy() {
		calendarEvent = null;
	}
}
