/*
 * Whether a purchase is consumed or kept; Consumable is the default.
 */
using UnityEngine;

namespace GameProducts
{
	public enum PurchasingType
	{
		Consumable,
		NotConsumable
	}
}
