/*
 * A single persistent MonoBehaviour that wraps the InMobiAndroid plugin calls for sessions,
 * banners and interstitials. It turns InMobiAndroidManager's callbacks into one caller-supplied
 * delegate that takes an AdvertisementFeedback value and a text. Awake keeps the first instance in
 * the static field, lets it survive scene loads and subscribes the twelve handlers; any later copy
 * destroys its game object. Init stores the application id that CreateBanner and LoadInterstitial
 * pass on, and the delegate the handlers forward to, and acts only once. Interstitial calls first
 * read the plugin's state string as an InterstitialState, and bannerRequested allows one
 * outstanding banner request at a time.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class InMobi : MonoBehaviour
{
    /// <summary>
    /// There is one value per forwarded plugin callback. The text argument carries an error only
    /// for InterstitialFailedEvent and BannerRequestFailedEvent.
    /// </summary>
    public enum AdvertisementFeedback
    {
        DismissInterstitialScreenEvent,
        InterstitialFailedEvent,
        InterstitialInteractionEvent,
        InterstitialLoadedEvent,
        LeaveApplicationEvent,
        ShowInterstitialScreenEvent,
        IncentCompletedEvent,
        BannerInteractionEvent,
        BannerRequestFailedEvent,
        BannerRequestSucceededEvent,
        DismissBannerScreenEvent,
        ShowBannerScreenEvent
    }

    /// <summary>
    /// Parsed from the plugin's state string by GetInterstitialState; None stands for any text that
    /// is not recognized.
    /// </summary>
    public enum InterstitialState
    {
        Init,
        Loading,
        Ready,
        Active,
        None,
        Unknown
    }

    /// <summary>
    /// Set by the first Init call, so later calls cannot replace the delegate or the application
    /// id.
    /// </summary>
    private bool initialized = false;
    /// <summary>
    /// True from a CreateBanner request until the plugin reports success or failure. While it is
    /// set, CreateBanner does nothing.
    /// </summary>
    private bool bannerRequested = false;
    private string applicationId = string.Empty;
    /// <summary>
    /// The most recent state read by LoadInterstitial or ShowInterstitial.
    /// </summary>
    private InterstitialState oldInterstialState = InterstitialState.Unknown;

    private static InMobi instance = null;

    /// <summary>
    /// The delegate from Init, which may be null; each handler checks it before calling.
    /// </summary>
    private event Action<AdvertisementFeedback, string> internalAdvertisementEvent;

    /// <summary>
    /// Returns null until a component's Awake has run; InMobiWrapper calls through it directly.
    /// </summary>
    public static InMobi GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        // A second component destroys its whole game object and never subscribes, so the callbacks
        // reach only the first instance.
        if( instance != null )
        {
            Debug.Log("Destroying duplicate game object instance.");
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this);
            RegisterEvents();
            // Renames the object to the class name "InMobi", the name InMobiWrapper.CreateInMobi
            // looks up with GameObject.Find.
            gameObject.name = GetType().ToString();
        }
    }

    private void Start()
    {
        // Turns plugin logging off once the object starts.
        InMobiAndroid.setLogLevel(InMobiLogLevel.None);
    }

    /// <summary>
    /// The manager's events are static and keep these handlers until UnregisterEvents removes the
    /// same twelve. The order of removal does not matter for delegates.
    /// </summary>
    private void RegisterEvents()
    {
        InMobiAndroidManager.onDismissInterstitialScreenEvent += onDismissInterstitialScreenEvent;
        InMobiAndroidManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
        InMobiAndroidManager.onInterstitialInteractionEvent += onInterstitialInteractionEvent;
        InMobiAndroidManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
        InMobiAndroidManager.onIncentCompletedEvent += onIncentCompletedEvent;
        InMobiAndroidManager.onShowInterstitialScreenEvent += onShowInterstitialScreenEvent;
        InMobiAndroidManager.onBannerInteractionEvent += onBannerInteractionEvent;
        InMobiAndroidManager.onBannerRequestFailedEvent += onBannerRequestFailedEvent;
        InMobiAndroidManager.onBannerRequestSucceededEvent += onBannerRequestSucceededEvent;
        InMobiAndroidManager.onDismissBannerScreenEvent += onDismissBannerScreenEvent;
        InMobiAndroidManager.onShowBannerScreenEvent += onShowBannerScreenEvent;
        InMobiAndroidManager.onLeaveApplicationEvent += onLeaveApplicationEvent;
    }

    private void UnregisterEvents()
    {
        InMobiAndroidManager.onDismissInterstitialScreenEvent -= onDismissInterstitialScreenEvent;
        InMobiAndroidManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
        InMobiAndroidManager.onInterstitialInteractionEvent -= onInterstitialInteractionEvent;
        InMobiAndroidManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
        InMobiAndroidManager.onLeaveApplicationEvent -= onLeaveApplicationEvent;
        InMobiAndroidManager.onShowInterstitialScreenEvent -= onShowInterstitialScreenEvent;
        InMobiAndroidManager.onBannerInteractionEvent -= onBannerInteractionEvent;
        InMobiAndroidManager.onBannerRequestFailedEvent -= onBannerRequestFailedEvent;
        InMobiAndroidManager.onBannerRequestSucceededEvent -= onBannerRequestSucceededEvent;
        InMobiAndroidManager.onDismissBannerScreenEvent -= onDismissBannerScreenEvent;
        InMobiAndroidManager.onShowBannerScreenEvent -= onShowBannerScreenEvent;
        InMobiAndroidManager.onIncentCompletedEvent -= onIncentCompletedEvent;
    }

    /// <summary>
    /// The delegate defaults to null, in which case every feedback is dropped.
    /// </summary>
    public void Init(string appid, Action<AdvertisementFeedback, string> advertisementEvent = null)
    {
        if( !initialized )
        {
            initialized = true;
            internalAdvertisementEvent = advertisementEvent;
            applicationId = appid;
            InMobiAndroid.init(applicationId, null);
        }
    }

    /// <summary>
    /// The session and section calls pass straight to the plugin with a null extra argument.
    /// </summary>
    public void StartSession()
    {
        InMobiAndroid.startSessionManually(null);
    }

    public void EndSession()
    {
        InMobiAndroid.endSessionManually(null);
    }

    /// <summary>
    /// refreshInterval defaults to 20 and goes to the plugin unchanged.
    /// </summary>
    public void CreateBanner(InMobiAdPosition pos, InMobiAdSize size, int refreshInterval = 20)
    {
        if( !bannerRequested )
        {
            bannerRequested = true;
            InMobiAndroid.createBanner(pos, applicationId, size, refreshInterval);
        }
    }

    public void DestroyBanner()
    {
        InMobiAndroid.destroyBanner();
    }

    /// <summary>
    /// Calls back synchronously, with true if an interstitial is already Ready. Otherwise it starts
    /// a load and reports false, and the load's outcome arrives only through the
    /// InterstitialLoadedEvent or InterstitialFailedEvent handler.
    /// </summary>
    public void LoadInterstitial(Action<bool> interstitialIsReady)
    {
        oldInterstialState = GetInterstitialState();
        if( oldInterstialState != InterstitialState.Ready )
        {
            InMobiAndroid.loadInterstitial(applicationId);
            interstitialIsReady(false);
        }
        else
        {
            interstitialIsReady(true);
        }
    }

    public InterstitialState GetInterstitialState()
    {
        InterstitialState state = InterstitialState.None;
        // Lower-casing and trimming make matching ignore case and padding, so " Ready " becomes
        // "ready". The text "unknow" maps to Unknown, and any other text maps to None.
        string stateName = InMobiAndroid.getInterstitialState().ToLower().Trim();
        if( stateName == "init" ) { state = InterstitialState.Init; }
        else if( stateName == "loading" ) { state = InterstitialState.Loading; }
        else if( stateName == "ready" ) { state = InterstitialState.Ready; }
        else if( stateName == "active" ) { state = InterstitialState.Active; }
        else if( stateName == "unknow" ) { state = InterstitialState.Unknown; }
        else { state = InterstitialState.None; }
        return state;
    }

    public void ShowInterstitial()
    {
        // Shows only when the plugin reports Ready. In any other state the call does nothing and
        // raises no feedback.
        oldInterstialState = GetInterstitialState();
        if( oldInterstialState == InterstitialState.Ready )
        {
            InMobiAndroid.showInterstitial();
        }
    }

    public void BeginSection(string section)
    {
        InMobiAndroid.beginSection(section, null);
    }

    public void EndSection(string section)
    {
        InMobiAndroid.endSection(section, null);
    }

    /// <summary>
    /// Each handler below forwards one plugin callback as the matching AdvertisementFeedback value.
    /// Error handlers pass the error code's ToString text and the others pass string.Empty;
    /// dictionary payloads are dropped.
    /// </summary>
    private void onDismissInterstitialScreenEvent()
    {
        if( internalAdvertisementEvent != null )
        {
            internalAdvertisementEvent(AdvertisementFeedback.DismissInterstitialScreenEvent, string.Empty);
        }
    }

    private void onInterstitialFailedEvent(IMErrorCode error)
    {
        if( internalAdvertisementEvent != null )
        {
            internalAdvertisementEvent(AdvertisementFeedback.InterstitialFailedEvent, error.ToString());
        }
    }

    private void onInterstitialInteractionEvent(Dictionary<string, object> data)
    {
        if( internalAdvertisementEvent != null )
        {
            internalAdvertisementEvent(AdvertisementFeedback.InterstitialInteractionEvent, string.Empty);
        }
    }

    private void onInterstitialLoadedEvent()
    {
        if( internalAdvertisementEvent != null )
        {
            internalAdvertisementEvent(AdvertisementFeedback.InterstitialLoadedEvent, string.Empty);
        }
    }

    private void onLeaveApplicationEvent()
    {
        if( internalAdvertisementEvent != null )
        {
            internalAdvertisementEvent(AdvertisementFeedback.LeaveApplicationEvent, string.Empty);
        }
    }

    private void onShowInterstitialScreenEvent()
    {
        if( internalAdvertisementEvent != null )
        {
            internalAdvertisementEvent(AdvertisementFeedback.ShowInterstitialScreenEvent, string.Empty);
        }
    }

    private void onIncentCompletedEvent(Dictionary<string, object> data)
    {
        if( internalAdvertisementEvent != null )
        {
            internalAdvertisementEvent(AdvertisementFeedback.IncentCompletedEvent, string.Empty);
        }
    }

    private void onBannerInteractionEvent(Dictionary<string, object> data)
    {
        if( internalAdvertisementEvent != null )
        {
            internalAdvertisementEvent(AdvertisementFeedback.BannerInteractionEvent, string.Empty);
        }
    }

    private void onBannerRequestFailedEvent(IMErrorCode error)
    {
        // Forwards only while a request is outstanding. Clearing the flag lets CreateBanner
        // request again, and a result arriving while the flag is clear is not forwarded.
        if( bannerRequested )
        {
            bannerRequested = false;
            if( internalAdvertisementEvent != null )
            {
                internalAdvertisementEvent(AdvertisementFeedback.BannerRequestFailedEvent, error.ToString());
            }
        }
    }

    private void onBannerRequestSucceededEvent()
    { 
        // Follows the same rule as the failure handler: at most one result is forwarded per
        // CreateBanner request.
        if( bannerRequested )
        {
            bannerRequested = false;
            if( internalAdvertisementEvent != null )
            {
                internalAdvertisementEvent(AdvertisementFeedback.BannerRequestSucceededEvent, string.Empty);
            }
        }
    }

    private void onDismissBannerScreenEvent()
    {
        if( internalAdvertisementEvent != null )
        {
            internalAdvertisementEvent(AdvertisementFeedback.DismissBannerScreenEvent, string.Empty);
        }
    }

    private void onShowBannerScreenEvent()
    {
        if( internalAdvertisementEvent != null )
        {
            internalAdvertisementEvent(AdvertisementFeedback.ShowBannerScreenEvent, string.Empty);
        }
    }
}
