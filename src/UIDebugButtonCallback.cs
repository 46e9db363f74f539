using UnityEngine;
using UnityEngine;
using FastLoc;
using FastApp;
using GoalbookUtils;

/// <summary>
/// All button callbacks must inherit from UIDebugButtonCallback.
/// </summary>
public abstract class UIDebugButtonCallback : UIDebugCallback {}
