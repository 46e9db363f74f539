using UnityEngine;
using FastLoc;
using GoalbookUtils;

/// <summary>
/// All label callbacks must inherit from UIDebugLabelCallback.
/// </summary>
public abstract class UIDebugLabelCallback : UIDebugCallback {}
