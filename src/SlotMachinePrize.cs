/*
 * A Prize asset that adds only a Vector2 UV offset.
 */
using UnityEngine;

public class SlotMachinePrize : Prize {
  public Vector2 offsetUV;
}
