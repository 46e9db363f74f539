using System;
using UnityEngine;
using System.Diagnostics;

/// <summary>
/// Classe statica utile a gestire il set di dati del contenitore di map.
/// Viene chiamata dalla funz di init dell'UIAchievementReward e si registra alle callback di achievement,
/// In modo tale da essere sempre aggiornato
/// </summary>
public class AscentElemConfigurator
{
    #region FIelds

   
    /// <summary>
    /// Resources path, relative to a Resources folder, with no file extension.
    /// </summary>
    private const string pathForContainer = "Achievement/AscentElemContainer";

    private static AscentElemConfigurator instance = new AscentElemConfigurator();
    /// <summary>
    /// Callback necessaria per comunicare il valore della map all'UIMenu, in modo da aggiornare
    /// la label relativa e la grafica del componente raggiunto
    /// </summary>
    public event Action<int> OnAscentValueChange;
    /// <summary>
    /// Container realativo ai valori della map
    /// </summary>
    AscentElemContainer container;
    /// <summary>
    /// flag di init di questo componente
    /// </summary>
    private bool initilized;
    #endregion
    #region Accessors
    private bool Initilized
    {
        get { return initilized; }
    }

    /// <summary>
    /// Accessor che permette alla classe di restituire l'instanza
    /// </summary>
    public static AscentElemConfigurator Instance
    {
        get { return AscentElemConfigurator.instance; }
    }
    #endregion
    /// <summary>
    /// Funzione invocata per forzare il ricalcolo della MAP. Si registra alla callback di loading
    /// degli ach per forzare il ricalcolo della map, al caricamento definitivo degli ach
    /// </summary>
    private void OnAchivementLoaded()
    {
        UpdateData();
    }
    #region Manager
    static AscentElemConfigurator()
    {
       
    }
    /// <summary>
    /// Funzione di init di questa classe statica.
    /// </summary>
    public void Init()
    {
        if (!initilized)
        {
            container  = Resources.Load<AscentElemContainer>(pathForContainer);
            container.Init();
            AchievementsTool.Instance.AchievementUpdatedEvent += OnAchievementUpdate;
            AchievementsTool.Instance.AchievementLoadedEvent += OnAchivementLoaded;
            initilized = true;
        }
    }

    [Conditional("TEST_ASCENT")]
    public void SetValue()
    {
    }

    /// <summary>
    /// Funzione utile ad aggiornare il dato se più quello corrente è maggiore
    /// </summary>
    /// <returns></returns>
    public bool UpdateData()
    {
        bool isAscended = container.UpdateElemUnlocked();
        if(isAscended && OnAscentValueChange != null)
        {
            OnAscentValueChange(container.GetLastAscentLevel);
        }
        return isAscended;
    }
    /// <summary>
    /// Funzione invocata in caso di aggiornamento di un ach. Un ach avanzato potrebbe comportare un nuovo trigger all'interno della
    /// MAP
    /// </summary>
    /// <param name="achievementUpdated"></param>
    private void OnAchievementUpdate(IAchievementDescriptor achievementUpdated)
    {
        UpdateData();
    }
    /// <summary>
    /// Unloads the asset and unsubscribes, so a later Init loads it again and does not subscribe
    /// twice.
    /// </summary>
    public void Deinit()
    {
        if (initilized)
        {
            //smagnetizzazione del container
            Resources.UnloadAsset(container);
            // pulizia dei registri alle callback
            AchievementsTool.Instance.AchievementUpdatedEvent -= OnAchievementUpdate;
            AchievementsTool.Instance.AchievementLoadedEvent -= OnAchivementLoaded;
            initilized = false;

        }
    }
    #endregion
    #region Simple Accessors

    /// <summary>
    /// Every accessor below reads the container and throws if Init has not run.
    /// </summary>
    public int GetLastAscentLevel
    {
        get { return container.GetLastAscentLevel; }
    }

    public AscentElem[] AscentList
    {
        get 
        {
            return container.AscentList; 
        }
    }

    public AscentElem Zero
    {
        get { return container.Zero; }
    }

    public AscentElem Hero
    {
        get { return container.Hero; }
    }
    #endregion
    /// <summary>
    /// Metodo che permette di lanciare la scena del rank attraverso lo UIMenu
    /// </summary>
    public void GoToAscentPage()
    {
        UIController.Menu.StoreState("main_menu");
        UIController.Menu.GetMenuContent<UIMenu.NavBarContent>("NavBarContentHome".GetHashCode()).SetInitialPageToShowWithContentId("PageStatusMenuContent");
        UIController.Menu.GetMenuContent<UIMenu.PageStatusMenuContent>("PageStatusMenuContent".GetHashCode()).ContentToOpen = "PageZeroHeroContent";
        UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfContinueMenu, new int[]{"PageStatusMenuContent".GetHashCode()});
    }
}
