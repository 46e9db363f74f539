/*
 * Three pitch zones, with Midfield at zero as the default.
 */
using UnityEngine;

public enum FieldZone {
	Midfield,
	Team1Zone,
	Team2Zone
}
