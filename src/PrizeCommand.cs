using UnityEngine;

public class PrizeCommandParam {
  private int amount;

  public int Amount {
    get { return amount; }
    set { amount = value; }
  }
}

/// <summary>
/// The base command does nothing and always reports itself available. Subclasses override these.
/// </summary>
public class PrizeCommand {
  protected PrizeCommandParam param;

  public PrizeCommandParam GetParam() {
    return param;
  }

  public virtual void SetParam(PrizeCommandParam p) {
    param = p;
  }

  public virtual void Execute() {

  }

  public virtual bool Available() {
    return true;
  }
}

/// <summary>
/// For code customization.
/// You need to redefine SetParam(T p) if you need to cast T as something else
/// </summary>
public class PrizeCommandGenerics<T> : PrizeCommand {
}
