/*
 * Shot power-up kinds; None is zero, and the others follow as 1 and 2.
 */
using UnityEngine;

public enum ShootPowerUp {
	None = 0,
	PowerShoot,
	BananaShoot
}
