using UnityEngine;

/// <summary>
/// Represents a generic prize that can be won by a challenge.
/// 
/// It can take any form. In general, a prize is just "something" that can be executed.
/// This is a prize container for challenge version, prizes pushed here will be added to
/// challenge's abailable prize inventory
/// </summary>
public class ChallengePrize : Prize {

  /// <summary>
  /// Random weight if we need a random prize system (but define a weight factor)
  /// Range from 0 to 1
  /// </summary>
  [Range(0.0f, 1.0f)]
  public float randomWeight = 1.0f;
}
