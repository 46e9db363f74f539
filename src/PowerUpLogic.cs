/*
 * Serialized pairing of a shot power-up type with the bar amount it consumes.
 */
using UnityEngine;
using System;

[Serializable]
public class PowerUpLogic {
  [SerializeField]
  private ShootPowerUp type;

  [SerializeField]
  private float barCosume;

  public ShootPowerUp PowerUpType { get { return type; } }
  public float BarCosume { get { return barCosume; } }
}
