/*
 * Shot outcome states; WaitShoot is zero and the default.
 */
using UnityEngine;

public enum ShootStatus {
	WaitShoot,
	ShootSucces,
	ShootFail
}
