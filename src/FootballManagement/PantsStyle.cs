/*
 * Pants patterns starting at 1; LeftLegVertStripe is 2.
 */
using UnityEngine;

namespace FootballManagement
{
	public enum PantsStyle {
		Plain = 1,
		LeftLegVertStripe
	}
}
