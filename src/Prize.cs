using UnityEngine;

/// <summary>
/// Represents a generic prize that can be won by a challenge.
/// 
/// It can take any form. In general, a prize is just "something" that can be executed.
/// </summary>
public abstract class Prize : ScriptableObject {
  /// <summary>
  /// Stays 0 until GenerateHashCode runs. It derives from the asset name, so renaming the asset
  /// changes it.
  /// </summary>
  protected int hashCode;
  protected PrizeCommand prizeCmd;

  public CategoryPrize category;

  /// <summary>
  /// Localization guids
  /// </summary>
  public string titleKey = string.Empty;
  public string descriptionKey = string.Empty;

  /// <summary>
  /// This is for the texture
  /// </summary>
  public string atlasName = string.Empty;
  public string atlasIcon = string.Empty;

  /// <summary>
  /// This is how many time this prize should be repeated
  /// </summary>
  public int amount = 1;

  public void SetCommand(PrizeCommand command) {
    prizeCmd = command;
  }

  public PrizeCommand GetCommand() {
    return prizeCmd;
  }

  public int HashCode {
    get { return hashCode; }
  }

  public string ID {
    get { return this.name; }
  }

  public void GenerateHashCode() {
    hashCode = name.GetHashCode();
  }

  /// <summary>
  /// Execute and Available both require SetCommand to have been called first.
  /// </summary>
  public void Execute() {
    prizeCmd.Execute();
  }

  public bool Available() {
    return prizeCmd.Available();
  }
}
