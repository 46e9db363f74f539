/*
 * Sets up a menu scene in Awake and tears it down in OnDestroy. Awake clears the shared menu
 * controller and refreshes the subsystem and content-resource configurators. It then initializes
 * every listed content, hooks the scene's events manager when the game state machine is in one of
 * two loading states, and registers the scene's atlases. OnDestroy undoes these in roughly reverse
 * order and also clears the loader's subsystems. The component disables itself because it has no
 * per-frame work.
 */
using System;
using UnityEngine;


using UIMenu;

public class MenuContentInitializer : MonoBehaviour
{
    public enum COMMAND_SCENE_ID
    {
        UNKNOWN = 0,
        MENU = 1,
        GAME = 2,
    }
    #region VARIABLES 	//---------------------------------------------------------

    //--------------------------------------------------------------------------
    [SerializeField]
    private UIAtlasPackage[] sceneAtlas;

    [SerializeField]
    private COMMAND_SCENE_ID scene_id;

    [SerializeField]
    private IMenuContent[] menuContents;
    [SerializeField]
    private MenuEventsManager menuEventManager;
   
    #endregion

    #region MONOBEHAVIOUR	//---------------------------------------------------

    //--------------------------------------------------------------------------
    private void Awake()
    {

        // This runs before InitializeContent, whose contents subscribe themselves to this same
        // controller.
        UIController.Menu.Clear();

        StaticConf.Game.MenuSubsistem.UpdateCurrentConfigurator();
		StaticConf.Game.MenuContentResources.UpdateCurrentConfigurator();

        InitializeContent();

        SetupContentCommand();

        SubscribeMenuEventManager();

        AddAlwaysLodedAtlas();

        enabled = false;
    }

    /// <summary>
    /// Registers each non-null package under its ID. RemoveAlwaysLodedAtlas removes the same IDs on
    /// destroy, so both must see the same array.
    /// </summary>
    private void AddAlwaysLodedAtlas()
    {
        if (sceneAtlas != null)
        {
            for (int i = 0; i < sceneAtlas.Length; ++i)
            {
                if (sceneAtlas[i] != null)
                {
                    UIAtlasComponent.Instance.AddAtlas(sceneAtlas[i].ID,
                                                       sceneAtlas[i].AtlasReference);
                }
            }
        }
    }

    private void RemoveAlwaysLodedAtlas()
    {
        if (sceneAtlas != null)
        {
            for (int i = 0; i < sceneAtlas.Length; ++i)
            {
                if (sceneAtlas[i] != null)
                {
                    UIAtlasComponent.Instance.RemoveAtlas(sceneAtlas[i].ID);
                }
            }
        }
    }
    //--------------------------------------------------------------------------
    private void InitializeContent()
    {
        // The array must be assigned and must hold no null entries, because each element is
        // initialized without a check.
        for (int i = 0; i < menuContents.Length; ++i)
        {
            IMenuContent wIMenuContent = menuContents[i];
            wIMenuContent.Initialize();
        }
    }

    private void DeallocContents()
    {
        for (int i = 0; i < menuContents.Length; ++i)
        {
            menuContents[i].Dealloc();
            menuContents[i] = null;
        }
        menuContents = null;
    }

    private void SetupContentCommand()
    {
        if (scene_id == COMMAND_SCENE_ID.MENU)
        {
        }
    }

    /// <summary>
    /// Subscribes only in two cases: the current state hash equals the hash of "loading_game_mode"
    /// during a singleplayer match, or it equals the hash of "loading_game_menu". A GameObject
    /// named MenuEventsManager carrying that component must then exist, because neither lookup is
    /// checked here, unlike the null-checked unsubscribe path.
    /// </summary>
    private void SubscribeMenuEventManager()
    {
        bool wEventManager = false;
        wEventManager |= FSM.Instance.CurrentStateHash == "loading_game_mode".GetHashCode() 
                      && GameModes.ZenmeLorGameModeLauncher.Instance.RunningGameMode == GameModes.GameMode.SingleplayerMatch;
        wEventManager |= FSM.Instance.CurrentStateHash == "loading_game_menu".GetHashCode();

        if (wEventManager)
        {
            GameObject wGameObject = GameObject.Find("MenuEventsManager");
            wGameObject.GetComponent<MenuEventsManager>().Subscribe();
        }
    }

    private void UnSubscribeMenuEventManager()
    {
        GameObject wGameObject = GameObject.Find("MenuEventsManager");
        if (wGameObject != null)
        {
            wGameObject.GetComponent<MenuEventsManager>().Unsubscribe();
        }
    }

    private void OnDestroy()
    {
        DeallocContents();
        UnSubscribeMenuEventManager();
        RemoveAlwaysLodedAtlas();
        UIController.Loader.ClearSubsistem();
    }

    #endregion
}
