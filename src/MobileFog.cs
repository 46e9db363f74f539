using UnityEngine;

/// <summary>
/// Camera fog for mobile devices; GraphicsEffects.FogEffects adds it to the camera and turns it on
/// and off.
/// </summary>
public class MobileFog : MonoBehaviour
{
}
