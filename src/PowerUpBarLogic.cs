/*
 * Fills a PowerUpBar from game events reported by ActionMonitor, spends it for shot power-ups, and
 * calls toUpdate after each change. Start computes a skill multiplier from the main player's data,
 * resets the bar and subscribes to the monitor. ToUpdate must be set before the bar can change,
 * because toUpdate is invoked without a null check.
 */
using UnityEngine;
using System;
public class PowerUpBarLogic : MonoBehaviour {

  private const float maxValueFeatBonus = 3f;
  private const float quater = 0.15f;
  private const float barMaxValue = 10f;

  [Serializable]
  public class IncreaseForGameEvent {
    public GameEvent eventType;
    public float shotDistance;
    public float bonus;
  }

  [SerializeField]
  private PowerUpBar bar;

  [SerializeField]
  private IncreaseForGameEvent[] increaseLogic;

  private float featValue;
  private Action toUpdate;
//---------------- BEHAVIOURS ------------------// 
	void Start () {
    var data = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.FootballSkills;
    // featValue = 1 + (PowerFeat01 + ControlFeat01) × 0.15, so feats of 0.5 and 0.5 give 1.15.
    featValue = 1 + (data.PowerFeat01 + data.ControlFeat01) * quater;
    ActionMonitor monitor = GameplayComponents.Instance.GetObjectComponent<ActionMonitor>(StaticConf.GameComponentsID.ActionMonitor);
    bar.Reset();
    monitor.OnEvent += OnGameEventExpired;
  }
  //------------ PROPERTIES -------------
  public Action ToUpdate { set { toUpdate = value; } }
  public float Value { get { return bar.Value; } }
  public float Value01 { get { return bar.ValueNormalized; } set { bar.ValueNormalized = value; } }
  //------------ PUBLIC METHODS -------------
  
  public void ConsumeBar(ShootPowerUp iType) {
    bar.ConsumeBar(iType);
    toUpdate();
  }

  public bool IsPowerUpUsable(ShootPowerUp iType) {
    return bar.IsPowerUpUsable(iType);
  }
  // ------------- LOGIC -------------------------
  private IncreaseForGameEvent this[GameEvent iEvent, float distance] {
      get {
      IncreaseForGameEvent result = null;
      // Keeps the last matching entry, so listing thresholds in ascending shotDistance lets the
      // farthest threshold passed win: with Goal entries at 0 and 20, a 25-unit shot takes the
      // entry at 20.
      for(int i=0 ; i<increaseLogic.Length ; i++) {
        if(increaseLogic[i].eventType == iEvent && distance >= increaseLogic[i].shotDistance) {
          result = increaseLogic[i];
        }
      }

      return result;
    }
  }
  //--------- EVENTS---------
  private void OnGameEventExpired(ActionMonitor.EventStats eventStats) {
    // Only events from human players fill the bar, and events with no matching entry add nothing.
    if(eventStats.PlayerType == BaseFootballGameEventsParam.TYPE_HUMAN) {
      IncreaseForGameEvent inc = this[eventStats.TriggerEvent, eventStats.ShootDistance];
      if(inc != null) {
        bar.AddValue(inc.bonus * featValue);
        toUpdate();
      }
    }
  }
}
