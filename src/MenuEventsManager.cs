/*
 * Persists across scenes and adds tutorial life events to the menus. On Awake it registers a
 * commentary extractor and a menu extractor with LifeEventsManager, and they are removed when the
 * object is destroyed. While subscribed to UIController.Menu, each time a listed menu content
 * appears, it extracts events from the commentary extractor first and then from the menu
 * extractor.
 */
using UnityEngine;
using System;
using LifeEvents;

public class MenuEventsManager : MonoBehaviour, IObserver<UIMenu.MenuContentInfo> 
{
    private IDisposable unsubscriber;

    void Awake()
    {
        // Keeps this object, and so the registered extractors, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        Init();
        // Disabled because only the observer callbacks do any work.
        enabled = false;
    }
    
    private void Init()
    {
        LifeEventsExtractor tutorial_extractor_0 = new LifeEventsExtractor(new MenuEventCommentaryConfigurator(), 1.0f, ExtractorType.MultiExtractor, RegroupType.RegroupRandom);
        LifeEventsExtractor tutorial_extractor_1 = new LifeEventsExtractor(new MenuEventConfigurator(), 1.0f, ExtractorType.MultiExtractor, RegroupType.RegroupRandom);
        
        LifeEventsManager.Instance.AddExtractor(StaticConf.LifeEvents.ExtractorId.CommentaryTutorial, 1, tutorial_extractor_0, true);
        LifeEventsManager.Instance.AddExtractor(StaticConf.LifeEvents.ExtractorId.MenuTutorial, 1, tutorial_extractor_1, true);
    }

    private void Dealloc()
    {
        Deinit();
    }
    
    public void Deinit()
    {
        LifeEventsManager.Instance.RemoveExtractor(StaticConf.LifeEvents.ExtractorId.CommentaryTutorial);
        LifeEventsManager.Instance.RemoveExtractor(StaticConf.LifeEvents.ExtractorId.MenuTutorial);
    }

    public void Subscribe()
    {
        // Calling this twice overwrites the stored unsubscriber without disposing the earlier one.
        unsubscriber = UIController.Menu.Subscribe(this);
    }
 
    public void Unsubscribe()
    {
        if (unsubscriber != null)
            unsubscriber.Dispose();
        
        unsubscriber = null;
    }

    private bool IsContentEnabled(int contentId) 
    {
        // Linear scan of the configured list; an id not in it gives no tutorial events.
        for (int i = 0; i < StaticConf.LifeEvents.ENABLED_MENU_CONTENTS.Length; ++i)
            if (StaticConf.LifeEvents.ENABLED_MENU_CONTENTS[i] == contentId)
                return true;
        return false;
    }

    public void OnNext(UIMenu.MenuContentInfo contentInfo)
    {
        // Only APPEAR notifications trigger extraction; all other content states are ignored.
        if (contentInfo.menuContentInfo == UIMenu.MenuContentStateInfo.APPEAR) {
            if (IsContentEnabled(contentInfo.menuContent)) {
                BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.CommentaryTutorial);
                BeginEventsFrom(StaticConf.LifeEvents.ExtractorId.MenuTutorial);
            }
        }
    }

    public void OnCompleted()
    {
    }

    public void OnError(Exception e)
    {
    }     
    
    private int BeginEventsFrom(int extractorId) 
    {
        LifeEvent[] events_0 = null;
        if(LifeEventsManager.Instance.ExtractEventFrom(extractorId, out events_0) == LifeEventsError.Available) {
            LifeEventsManager.Instance.BeginEvents(events_0);
            // Returns how many events began, or 0 when the extractor had none available.
            return events_0.Length;
        }
        return 0;
    }

    void OnDestroy() 
    {
        Dealloc();
    }
}
