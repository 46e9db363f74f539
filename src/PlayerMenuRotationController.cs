/*
 * Turns the player model about the world up axis while one finger drags on the screen outside the
 * UI. A second finger, or a touch over UI, cancels the drag until every finger lifts. When a drag
 * starts under LookupTargetBehavior, random idles are paused with Idle1 playing, and they restart
 * on release if they were on. The component starts disabled, resets each time it is enabled, and
 * is switched by PlayerMenuManager.
 */
using UnityEngine;

public class PlayerMenuRotationController : MonoBehaviour
{
    /// <summary>
    /// Degrees turned for a horizontal drag across the full screen width.
    /// </summary>
    private const float speed = 500f;
    private Transform playerTransform;

    private bool dragging;
    private bool dragginCanceled;
    private Vector3 prevTouch = Vector3.zero;
    private Vector3 currTouch = Vector3.zero;
    /// <summary>
    /// Records whether idle rotation was on when the drag began, so EndTouch re-enables it only in
    /// that case.
    /// </summary>
    private bool enabledIdleRotation;

    void Awake()
    {
        playerTransform = this.gameObject.transform;
        this.enabled = false;
    }

    void OnEnable()
    {
        Reset();
    }

    public void Reset()
    {
        dragging = false;
        dragginCanceled = false;
        prevTouch = Vector3.zero;
        currTouch = Vector3.zero;
    }

    private void BeginTouch()
    {
        PlayerCameraManager playerCamera = GameplayComponents.Instance.GetObjectComponent<PlayerCameraManager>(StaticConf.GameComponentsID.CameraManager);

        if (playerCamera != null &&
            playerCamera.ActiveBehaviour.InstanceBehaviourID == CameraBehavior.LookupTargetBehavior.BehaviourID)
        {
            PlayerMenuManager playerMenu = GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager);
            enabledIdleRotation = playerMenu.IsIdleRotationEnabled;

            if (playerMenu.IsIdleRotationEnabled)
            {
                playerMenu.DisableIdleRotation();
                playerMenu.PlayAnimation(PlayerMenuAnimation.MenuAnimations.Idle1);
            }

            ((CameraBehavior.LookupTargetBehavior)playerCamera.ActiveBehaviour).EnableUpdateTarget();
        }
    }

    private void EndTouch()
    {
        PlayerCameraManager playerCamera = GameplayComponents.Instance.GetObjectComponent<PlayerCameraManager>(StaticConf.GameComponentsID.CameraManager);

        if (playerCamera != null &&
            playerCamera.ActiveBehaviour.InstanceBehaviourID == CameraBehavior.LookupTargetBehavior.BehaviourID && enabledIdleRotation)
        {
            PlayerMenuManager playerMenu = GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(StaticConf.GameComponentsID.PlayerMenuManager);
            playerMenu.EnableIdleRotation();
        }
    }

    void Update()
    {
        bool hover;

        if (Input.touchCount == 1)
        {
            // With one finger down, hovering UI on any frame cancels the drag.
            hover = InputFilter.GetInstance().DetectInputHoverUI();

            if (!hover && !dragginCanceled)
            {               
                if (!dragging)
                {
                    // On the first frame prev and current are equal, so the first change is zero.
                    prevTouch = currTouch = Input.GetTouch(0).position;
                    dragging = true;
                    BeginTouch();
                }
                else
                {
                    prevTouch = currTouch;
                    currTouch = Input.GetTouch(0).position;
                }
            }
            else
            {
                // Stays set until every finger has lifted; if a drag was under way, dragging stays
                // true but the rotation below stops.
                dragginCanceled = true;
            }
        }
        else if (Input.touchCount > 1)
        {
            dragginCanceled = true;
        }
        else
        {
            if (dragging)
            {
                dragging = false;
                dragginCanceled = false;
                EndTouch();
            }

            // Lifting every finger always clears the cancel flag, so the next touch can start a
            // new drag.
            dragginCanceled = false;
        }

        if (dragging && !dragginCanceled)
        {
            // For example, with Screen.width 1000 and a 50 px move to the right, angle is 0.05 and
            // the model turns by -25 degrees about up.
            float angle = (currTouch.x - prevTouch.x) / Screen.width;
            playerTransform.RotateAround(playerTransform.position, Vector3.up, speed * -angle);
        }
    }
}
