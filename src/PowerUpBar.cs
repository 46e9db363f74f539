/*
 * Asset holding a power-up bar value between 0 and maxValue, with a cost table for each power-up;
 * spending and filling the bar raise empty and full events.
 */
using UnityEngine;
using System;

public class PowerUpBar : ScriptableObject {

  [SerializeField]
  private float maxValue;

  [SerializeField]
  private PowerUpLogic[] powerUpList;

  private float value;

  public event Action OnPowerUpBarEmpty;
  public event Action OnPowerUpBarFull;

  public float Value {
    get {
      return value;
    }

    private set {
      this.value = Mathf.Clamp(value, 0f, maxValue);
    }
  }

  public float ValueNormalized {
    get {
      // With maxValue 10, a Value of 3.5 reads as 0.35, and setting 0.35 stores 3.5 after
      // clamping.
      return value / maxValue;
    }
    set {
      Value = maxValue * value;
    }
  }

  /// <summary>
  /// Returns the first entry whose type matches, or null if none does.
  /// </summary>
  private PowerUpLogic this[ShootPowerUp iType] {
    get {
      PowerUpLogic result = null;

      for (int i=0 ; i<powerUpList.Length ; i++) {
        if(powerUpList[i].PowerUpType == iType) {
          result = powerUpList[i];
          break;
        }
      }

      return result;
    }
  }
//--------------------------------- PUBLIC ------------------------------------
  public void Reset() {
    value = 0;
  }

  public void ConsumeBar(ShootPowerUp iType) {
    PowerUpLogic powerUp = this[iType];
    Value = Value - powerUp.BarCosume;
    // Fires when the clamp has brought the bar down to 0.
    if(value <= 0 && OnPowerUpBarEmpty != null) {
      OnPowerUpBarEmpty();
    }
  }

  public bool IsPowerUpUsable(ShootPowerUp iType) {
    PowerUpLogic  powerUp =  this[iType];

    return powerUp.BarCosume <= value;
  }

  public void AddValue(float iValue) {
    // The absolute value is added, so AddValue(-2) raises the bar by 2. The full event fires on
    // every call while the bar is at maxValue.
    Value = Value + Mathf.Abs(iValue);

    if(Value >= maxValue && OnPowerUpBarFull != null) {
      OnPowerUpBarFull();
    }
  }
}
