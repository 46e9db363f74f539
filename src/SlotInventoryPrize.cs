using UnityEngine;

/// <summary>
/// This prize should be abstract, but it can not so
/// we can store manually the right types which extends from it
/// </summary>

public class SlotInventoryPrize : ChallengePrize {
  [SerializeField]
  private Inventory m_inventory;
  [SerializeField]
  private string m_prizeId;
  [SerializeField]
  private int m_amount;

  protected SlotInventoryPrize() {
  }

  /// <summary>
  /// Clamps negative amounts to zero and keeps positive values as they are.
  /// </summary>
  private void validateAmount() {
    m_amount = m_amount > 0 ? m_amount : 0;
  }
}
