using UnityEngine;

/// <summary>
/// All label callbacks must inherit from UIDebugLabelCallback.
/// </summary>
public abstract class UIDebugLabelCallback : UIDebugCallback {}
