using UnityEngine;
using UnityEngine;

/// <summary>
/// All button callbacks must inherit from UIDebugButtonCallback.
/// </summary>
public abstract class UIDebugButtonCallback : UIDebugCallback {}
