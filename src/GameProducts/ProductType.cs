/*
 * Product currencies Money, Gold and Credits, with Money at 0.
 */
using UnityEngine;

namespace GameProducts
{
	public enum ProductType
	{
		Money = 0,
		Gold,
		Credits
	}
}
