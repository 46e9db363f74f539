/*
 * Watches UI menu content changes and sets up the player model for each menu page. Start takes the
 * "Player" object from MatchResourcesManager, finds the PlayerMenuAnimation on this object and
 * subscribes to UIController.Menu; OnDestroy disposes that subscription. For each Enter
 * notification, OnNext compares the content id with the hash codes of page names and calls a
 * handler. The stadium continue page shows the player with drag rotation and random idles. The
 * training page plays the trick with the ball and a trick camera. Most other pages hide both
 * player and ball. The rotation controller is added to the player on demand and removed by
 * CleanPlayer.
 */
using UnityEngine;
using System;

public class PlayerMenuManager : MonoBehaviour, IObserver<UIMenu.MenuContentInfo>
{
    private GameObject player;
    private IDisposable menuUnsubscriber;
    private PlayerMenuRotationController playerMenuRotationController;
    private PlayerMenuAnimation playerMenuAnimation;

    void Start()
    {
        // Released straight away, but the reference is kept for the later show, hide and position
        // calls.
        player = MatchResourcesManager.Instance.GetObjectByID("Player");
        MatchResourcesManager.Instance.ReleaseObject(player);

        playerMenuAnimation = this.GetComponent<PlayerMenuAnimation>();
        menuUnsubscriber = UIController.Menu.Subscribe(this);
        // Needs no Update; all work is driven by menu notifications.
        this.enabled = false;
    }

    void OnDestroy()
    {
        menuUnsubscriber.Dispose();
        menuUnsubscriber = null;
        playerMenuRotationController = null;
        playerMenuAnimation = null;
        player = null;
     }

    /// <summary>
    /// Reuses a PlayerMenuRotationController already on the player or adds one. Does nothing if the
    /// player object was not found in Start.
    /// </summary>
    public void InitPlayer()
    {
        if (player != null)
        {
            playerMenuRotationController = player.GetComponent<PlayerMenuRotationController>();

            if (playerMenuRotationController == null)
            {
                playerMenuRotationController = player.AddComponent<PlayerMenuRotationController>();
            }
        }
    }

    /// <summary>
    /// Once the reference is cleared, the reset, enable and disable methods do nothing until
    /// InitPlayer runs again.
    /// </summary>
    public void CleanPlayer()
    {
        if (playerMenuRotationController != null)
        {
            Destroy(playerMenuRotationController);
            playerMenuRotationController = null;
        }
    }
         
    public void ResetRotationController()
    {
        if (playerMenuRotationController != null)
        {
            playerMenuRotationController.Reset();
        }
    }
    
    public void EnableMenuController()
    {
        if (playerMenuRotationController != null)
        {
            playerMenuRotationController.enabled = true;
        }
    }

    public void DisableMenuController()
    {
        if (playerMenuRotationController != null)
        {
            playerMenuRotationController.enabled = false;
        }
    }

    /// <summary>
    /// Activates the object and also turns rendering on through PlayerConfiguration; HidePlayer
    /// does the reverse of both.
    /// </summary>
    public void ShowPlayer()
    {
        player.SetActive(true);
        player.GetComponent<PlayerConfiguration>().SetRender(true);
    }

    public void HidePlayer()
    {
        player.SetActive(false);
        player.GetComponent<PlayerConfiguration>().SetRender(false);
    }

    /// <summary>
    /// Negating forward turns the player half a turn. If the camera is using LookupTargetBehavior,
    /// it is told to update its target.
    /// </summary>
    public void RotateBackwards()
    {
        player.transform.forward = -player.transform.forward;
        PlayerCameraManager playerCamera = GameplayComponents.Instance.GetObjectComponent<PlayerCameraManager>(StaticConf.GameComponentsID.CameraManager);

        if (playerCamera != null &&
            playerCamera.ActiveBehaviour.InstanceBehaviourID == CameraBehavior.LookupTargetBehavior.BehaviourID)
        {
            ((CameraBehavior.LookupTargetBehavior)playerCamera.ActiveBehaviour).EnableUpdateTarget(true);
        }
    }

    public void SetPlayerMenuPosition()
    {
        player.transform.position = Vector3.zero;
        player.transform.rotation = Quaternion.identity;
    }
    
    public Vector3 PlayerForward { get { return player.transform.forward; } }

    public void PlayAnimation(PlayerMenuAnimation.MenuAnimations anim)
    {
        playerMenuAnimation.PlayAnimation(anim);
    }

    public void StopAnimation()
    {
        playerMenuAnimation.StopAnimation();
    }

    public void EnableIdleRotation()
    {
        playerMenuAnimation.IdleRotateEnable();
    }

    public void DisableIdleRotation()
    {
        playerMenuAnimation.IdleRotateDisable();
    }

    /// <summary>
    /// Reports whether random idle switching is running, which is simply whether
    /// PlayerMenuAnimation is enabled.
    /// </summary>
    public bool IsIdleRotationEnabled { get { return playerMenuAnimation.enabled; } }
    public PlayerMenuAnimation.MenuAnimations PlayingAnimation { get { return playerMenuAnimation.PlayingAnimation; } }

    /// <summary>
    /// Only Enter events are handled. Ids are matched against GetHashCode of page names, so the
    /// sender must compute them the same way. Pages not listed here leave the player's state
    /// unchanged.
    /// </summary>
    public void OnNext(UIMenu.MenuContentInfo contentInfo)
    {
        if (contentInfo.menuContentInfo == UIMenu.MenuContentInfoType.Enter)
        {
            // For example, entering the continue stadium page runs PreparePlayer, which makes the
            // player visible and rotatable.
            if (contentInfo.menuContent == "PageContinueMenuStadiumContent".GetHashCode())
            {
                PreparePlayer();
            }
            else if (contentInfo.menuContent == "PagePreMatchRecapContent".GetHashCode())
            {
                PreMatchPage_Appear();
            }
            else if (contentInfo.menuContent == "NavBarContentShop".GetHashCode())
            {
                NavBarShop_Appear();
            }
            else if (contentInfo.menuContent == "PageStatusMenuContent".GetHashCode())
            {
                StatusPage_Appear();
            }
            else if (contentInfo.menuContent == "MainMenuContent".GetHashCode())
            {
                MainMenu_Appear();
            }
            else if (contentInfo.menuContent == "PageMatchSelectorContent".GetHashCode())
            {
                PreMatchPage_Appear();
            }
            else if (contentInfo.menuContent == "PageDailyEventContent".GetHashCode())
            {
                PreMatchPage_Appear();
            }
            else if (contentInfo.menuContent == "PageSelectionIAPContent".GetHashCode())
            {
                // The selection, gold, money and credits pages all share the money shop handling.
                MoneyShop_Appear();
            }
            else if (contentInfo.menuContent == "PageGoldIAP".GetHashCode())
            {
                MoneyShop_Appear();
            }
            else if (contentInfo.menuContent == "PageMoneyIAP".GetHashCode())
            {
                MoneyShop_Appear();
            }
            else if (contentInfo.menuContent == "CreditsMenuContent".GetHashCode())
            {
                MoneyShop_Appear();
            }
            else if (contentInfo.menuContent == "PageTrainingContent".GetHashCode())
            {
                // Training enter
                TrainPage_Appear();
            }
            else if (contentInfo.menuContent == "PageUIInventoryClosetContent".GetHashCode())
            {
                NavBarShop_Appear();
            }
        }
    }
    public void OnCompleted() { }

    public void OnError(Exception e) { }

    /// <summary>
    /// Makes sure the rotation controller exists, then resets and enables it before random idles
    /// start. The player is moved to the origin and shown, and the camera switches to MenuBody
    /// last.
    /// </summary>
    private void PreparePlayer()
    {
        InitPlayer();
        ResetRotationController();
        EnableMenuController();
        EnableIdleRotation();
        playerMenuAnimation.HideIdleBall();
        SetPlayerMenuPosition();
        ShowPlayer();
        GameplayComponents.Instance.GetObjectComponent<PlayerCameraManager>(StaticConf.GameComponentsID.CameraManager).ChangeMode(PlayerCameraManager.PlayerCameraManagerMode.MenuBody);
    }

    /// <summary>
    /// Random idle switching and drag rotation are turned off first, so Update cannot replace the
    /// Trick clip. Then the player is placed and shown, the trick plays, the ball appears and the
    /// camera switches to MenuTrick.
    /// </summary>
    private void TrainPage_Appear()
    {
        DisableIdleRotation();
        DisableMenuController();
        SetPlayerMenuPosition();
        ShowPlayer();
        PlayAnimation(PlayerMenuAnimation.MenuAnimations.Trick);
        playerMenuAnimation.ShowIdleBall();
        GameplayComponents.Instance.GetObjectComponent<PlayerCameraManager>(StaticConf.GameComponentsID.CameraManager).ChangeMode(PlayerCameraManager.PlayerCameraManagerMode.MenuTrick);
    }

    private void MoneyShop_Appear()
    {
        HidePlayer();
        playerMenuAnimation.HideIdleBall();
    }

    /// <summary>
    /// Hides only the ball and leaves the player's visibility as it was.
    /// </summary>
    private void MainMenu_Appear()
    {
        playerMenuAnimation.HideIdleBall();
    }

    private void PreMatchPage_Appear()
    {
        HidePlayer();
        playerMenuAnimation.HideIdleBall();
    }

    private void NavBarShop_Appear()
    {
        HidePlayer();
        playerMenuAnimation.HideIdleBall();
    }

    private void StatusPage_Appear()
    {
        HidePlayer();
        playerMenuAnimation.HideIdleBall();
    }
}
