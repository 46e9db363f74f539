using UnityEngine;

/// <summary>
/// All button callbacks that take parameters must inherit from UIDebugButtonParamCallback.
/// </summary>
public abstract class UIDebugButtonParamCallback : UIDebugCallback {}
