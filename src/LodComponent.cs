/*
 * Base for LOD behaviours bound to a camera by Init. OnEnable switches the component back off
 * while no camera is set, and Deinit runs the OnDeinit hook before clearing.
 */
using System.CodeDom;
using UnityEngine;
public class LodComponent : MonoBehaviour
{
    protected Camera mainCamera;
    protected bool initialized = false;
    public void Init(Camera iMainCamera)
    {
        mainCamera = iMainCamera;
        initialized = true;
    }

    public void Deinit()
    {
        OnDeinit();
        mainCamera = null;
        initialized = false;
        this.enabled = false;
    }

    protected virtual void OnDeinit()
    {
    }

    void OnEnable()
    {
        if (mainCamera == null)
        {
            this.enabled = false;
        }
    }
}
