/*
 * Adds an optional scene camera to a state. SetSceneCamera stores the Camera and its GameObject,
 * and ActivateSceneCamera detaches that object from any parent before turning it on or off; it
 * does nothing when no camera is set.
 */
using UnityEngine;

public class FSMStateWithCamera : FSMState
{
    private GameObject sceneCamera;
    private Camera     sceneCameraComponent;
    
    public FSMStateWithCamera(string iName)
        : base(iName)
    {
    }

    protected Camera SceneCamera
    {
        get
        {
            return sceneCameraComponent;
        }
    }
    
    protected void ActivateSceneCamera(bool activate)
    {
        if (sceneCamera != null)
        {
            sceneCamera.transform.parent = null;
            sceneCamera.SetActive(activate);
        }
    }
    
    public void SetSceneCamera(Camera camera)
    {
        sceneCameraComponent = camera;
        sceneCamera = camera != null ? camera.gameObject : null;
    }
}
