/*
 * An empty MonoBehaviour: it declares no fields and no methods.
 */
using UnityEngine;

public class BallDebugDrawer : MonoBehaviour {
}
