/*
 * Chance behaviours: Fixed at zero, then Dynamic and DynamicNoReset.
 */
using UnityEngine;

public enum ChanceType
{
	Fixed = 0,
	Dynamic,
	DynamicNoReset
}
