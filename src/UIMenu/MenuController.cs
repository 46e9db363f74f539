/*
 * Coordinates which registered menu and popup components should appear or disappear. Public show,
 * hide, popup and undo calls either take an ownership lock and run their action at once, or, while
 * the lock is held, queue a MenuContentPendingRequest wrapping the same action. Each action clears
 * and refills the shared menuContentsToShow and menuContentsToHide lists, then calls the
 * StartMenuExecution hook, which is empty here. An undo stack holds either a saved list of content
 * ids or an FSM state id, and UndoContents pops and replays the newest entry. Content lookups go
 * through UIController.Loader so the subsystem for an id is loaded before the lookup.
 */
namespace UIMenu {

    public class MenuController : System.IObservable<MenuContentInfo> {
        #region Internal Classes
        /// <summary>
        /// Undo stack entry holding either a saved set of content ids or an FSM state id; each
        /// constructor fills only one, and HasState tells them apart by a non-null stateId.
        /// </summary>
        private class MenuConfigurationStateInfo {
            public string stateId;
            public int[] menuConfs;

            public MenuConfigurationStateInfo( int[] menuConfIds ) {
                menuConfs = menuConfIds;
            }

            public MenuConfigurationStateInfo( string currStateId ) {
                stateId = currStateId;
            }

            public bool HasState( ) {
                return stateId != null;
            }

            ~MenuConfigurationStateInfo( ) {
                stateId = null;
            }

        }
        #endregion

        /// <summary>
        /// Raised by OnRaiseOnMenuFinished with the request id of the operation that finished.
        /// </summary>
        public event System.Action<string> OnMenuFinished;

        #region Variables
        /// <summary>
        /// Marks the lock as unowned; any owner may take it while lockOwner holds this value.
        /// </summary>
        private const int noLockOwner = -1;

        /// <summary>
        /// Registered menu components keyed by their content id; GetActiveMenuContents,
        /// HideAllAction and the menu lookups all read this dictionary.
        /// </summary>
        protected System.Collections.Generic.Dictionary<int, VisualComponent> menuContents;
        /// <summary>
        /// Refers to the same dictionary instance as menuContents after construction; no method
        /// here reassigns it.
        /// </summary>
        protected System.Collections.Generic.Dictionary<int, VisualComponent> currentContents;
        protected System.Collections.Generic.Dictionary<int, VisualComponent> popupContents;

        /// <summary>
        /// Scratch lists shared by all actions: ResetInfo empties them, an action fills them, and
        /// StartMenuExecution is called with them filled.
        /// </summary>
        protected System.Collections.Generic.List<int> menuContentsToShow;
        protected System.Collections.Generic.List<int> menuContentsToHide;

        /// <summary>
        /// Requests that arrived while the lock was held, in arrival order; Clear empties it
        /// without running them.
        /// </summary>
        protected System.Collections.Generic.Queue<MenuContentPendingRequest> pendingRequestQueue;
        protected MenuContentInfo menuContentInfoToNotify;
        protected string previousStateId;

        protected bool internalChangeState;
        protected bool notifyChangeStateType;
        protected bool popContent;
        /// <summary>
        /// Starts as main_menu; PrepareToChangeState moves the old value into previousStateId
        /// before replacing it.
        /// </summary>
        protected string currentStateId = "main_menu";
        /// <summary>
        /// Id attached to the operation in progress; the string-taking overloads set it only while
        /// the lock is free, and OnRaiseOnMenuFinished resets it to empty.
        /// </summary>
        protected string requestId = string.Empty;

        /// <summary>
        /// Lock state; lockOwner records the GetHashCode value of whoever took the lock, and
        /// SetLock keeps the two fields consistent.
        /// </summary>
        private bool isLock;
        private int lockOwner = noLockOwner;
        private bool isInputEnable = true;
        private int _menuCounter;

        private MenuCollider menuCollider;

        /// <summary>
        /// Id of the last popup shown through ShowPopup(int); Clear resets it to 0.
        /// </summary>
        private int currentPopup;
        private System.Collections.Generic.List<System.IObserver<MenuContentInfo>> observers;

        /// <summary>
        /// Undo stack: StoreState, StoreContents and PushUndo push onto it, and UndoContentsAction
        /// pops the newest entry.
        /// </summary>
        private System.Collections.Generic.Stack<MenuConfigurationStateInfo> menuConfsStack;
        private System.Collections.Generic.List<int> popUpContentsToHide;
        /// <summary>
        /// Atlas loaders keyed by scene id, filled by SetAtlasSceneLoader.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, AtlasSceneLoader> atlasSceneLoader;
        #endregion

        #region Constructor

        /// <summary>
        /// Needs a scene object named MenuCollider carrying a MenuCollider component; if
        /// GameObject.Find returns null, the GetComponent call throws NullReferenceException.
        /// </summary>
        public MenuController() {
            menuContents = new System.Collections.Generic.Dictionary<int, VisualComponent>();
            popupContents = new System.Collections.Generic.Dictionary<int, VisualComponent>();
            atlasSceneLoader = new System.Collections.Generic.Dictionary<string, AtlasSceneLoader>();
            menuContentsToShow = new System.Collections.Generic.List<int>();
            menuContentsToHide = new System.Collections.Generic.List<int>();
            popUpContentsToHide = new System.Collections.Generic.List<int>();

            menuContentInfoToNotify = new MenuContentInfo();

            pendingRequestQueue = new System.Collections.Generic.Queue<MenuContentPendingRequest>();

            menuConfsStack = new System.Collections.Generic.Stack<MenuConfigurationStateInfo>();

            observers = new System.Collections.Generic.List<System.IObserver<MenuContentInfo>>();

            currentContents = menuContents;

            menuCollider = UnityEngine.GameObject.Find( "MenuCollider" ).GetComponent<MenuCollider>( );
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Scene ids without a registered loader are ignored.
        /// </summary>
        public void LoadTextureAtlas( string sceneId ) {
            if( atlasSceneLoader.ContainsKey( sceneId ) ) {
                LoadTextureAtlasInAction( sceneId );
            }
        }

        private void LoadTextureAtlasInAction( string sceneId ) {
            AtlasSceneLoader atlasSceneLoader = this.atlasSceneLoader [sceneId];
            // Loading.Lock is taken before Load starts; OnLoadFinished releases it and then runs
            // the MenuExecutionFinished hook.
            Loading.Lock( );
            atlasSceneLoader.Load( OnLoadFinished );
        }

        private void OnLoadFinished( ) {
            Loading.Unlock( );
            MenuExecutionFinished( );
        }

        public void UnLoadTextureAtlas( string sceneId ) {
            if( atlasSceneLoader.ContainsKey( sceneId ) ) {
                AtlasSceneLoader atlasSceneLoader = this.atlasSceneLoader [sceneId];
                atlasSceneLoader.Unload( );
            }
        }
        #endregion

        #region Protected Methods

        virtual public void DeactivateContentsFinished( string menuContentName ) {

        }

        virtual public void ActivateContentsFinished( string menuContentName ) {

        }

        virtual public void LoadTexturesFinished( ) {

        }

        /// <summary>
        /// Changes the lock only when the requested value differs from the current one and the
        /// caller owns the lock or nobody does. Example: held by owner 5, SetLock(false, 7) does
        /// nothing, SetLock(false, 5) releases it and resets lockOwner to noLockOwner, after which
        /// SetLock(true, 7) succeeds.
        /// </summary>
        protected void SetLock( bool lockValue, int ownerID ) {
            if( ( lockValue && !isLock ) || ( !lockValue && isLock ) ) {
                if( ownerID == lockOwner || lockOwner == noLockOwner ) {
                    isLock = lockValue;
                    lockOwner = isLock ? ownerID : noLockOwner;
                }
            }
        }

        protected bool IS_LOCK {
            get {
                return isLock;
            }
        }

        public int menuCounter {
            get {
                return _menuCounter;
            }
            set {
                _menuCounter = value;
            }
        }
        /// <summary>
        /// Empty in this class; every show, hide and popup action calls it after filling
        /// menuContentsToShow and menuContentsToHide, so the lists are ready when it runs.
        /// </summary>
        protected virtual void StartMenuExecution( ) {

        }

        /// <summary>
        /// Called from OnLoadFinished once an atlas load completes.
        /// </summary>
        protected virtual void MenuExecutionFinished( ) {

        }

        private void InternalClear( ) {
            pendingRequestQueue.Clear( );
        }

        #endregion

        #region Public Methods

        public void Initialize( ) {
        }

        /// <summary>
        /// Skips a component that is already registered; a different component with an already used
        /// content id makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public void SubscribeMenuContent( VisualComponent vComponent ) {
            if( !menuContents.ContainsValue( vComponent ) ) {
                menuContents.Add( vComponent.GetContentId( ), vComponent );
            }
        }

        public void SubscribePopupContent( VisualComponent vComponent ) {
            if( !popupContents.ContainsValue( vComponent ) ) {
                popupContents.Add( vComponent.GetContentId( ), vComponent );
            }
        }

        /// <summary>
        /// Removes the entry stored under the component's current content id, and only when the
        /// component is registered.
        /// </summary>
        public void UnSubscribeMenuContent( VisualComponent vComponent ) {
            if( menuContents.ContainsValue( vComponent ) ) {
                menuContents.Remove( vComponent.GetContentId( ) );
            }
        }

        public void UnSubscribePopupContent( VisualComponent vComponent ) {
            if( popupContents.ContainsValue( vComponent ) ) {
                popupContents.Remove( vComponent.GetContentId( ) );
            }
        }

        /// <summary>
        /// Pushes a state-only undo entry; popping it later makes UndoContentsAction call
        /// FSM.Instance.ChangeState with this id instead of re-showing contents.
        /// </summary>
        public void StoreState( string stateId ) {
            MenuConfigurationStateInfo stateInfo = new MenuConfigurationStateInfo( stateId );
            AddMenuContentsInfoToStack( stateInfo );
        }

        /// <summary>
        /// Records the current state as previous, adopts stateId, marks an internal state change to
        /// be notified, and clears popContent before starting execution.
        /// </summary>
        private void PrepareToChangeState( string stateId ) {
            notifyChangeStateType = true;
            internalChangeState = true;
            popContent = false;
            previousStateId = currentStateId;
            currentStateId = stateId;
            StartMenuExecution( );
        }

        private void UndoChangeState( string stateId ) {
            FSM.Instance.ChangeState( stateId );
        }

        #region Show Contents

        #region ShowContents
        /// <summary>
        /// When the lock is free, takes it under this controller's hash code and runs the action
        /// now with an empty request id; when it is held, queues the action with the current
        /// requestId.
        /// </summary>
        public void ShowContents( params int[] imenuContentsToShow ) {
            if( !IS_LOCK ) {
                SetLock( true, GetHashCode( ) );
                ShowContentsAction( string.Empty, imenuContentsToShow );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( ShowContentsAction, requestId, imenuContentsToShow ) );
            }
        }

        /// <summary>
        /// Config ids come first, then the extra ids, merged by MergeContentsList; the resulting
        /// array goes to the params overload.
        /// </summary>
        public void ShowContents( int[] icontentsConfig, params int[] imenuContentsToShow ) {
            System.Collections.Generic.List<int> contentsToShow;
            MergeContentsList( icontentsConfig, imenuContentsToShow, out contentsToShow );
            ShowContents( contentsToShow.ToArray( ) );
        }

        /// <summary>
        /// The reqId argument is not read; the requestId field is what carries the id.
        /// </summary>
        public void ShowContentsAction( string reqId, int[] imenuContentsToShow ) {
            SettingForShowContentsAndStorePrevious( imenuContentsToShow );
            StartMenuExecution( );
        }

        /// <summary>
        /// When the lock is free, stores reqId in requestId and goes through ShowContents(int[]),
        /// which takes the lock; when it is held, queues the merged ids with reqId.
        /// </summary>
        public void ShowContents( string reqId, int[] icontentsConfig, params int[] imenuContentsToShow ) {

            System.Collections.Generic.List<int> contentsToShow;
            MergeContentsList( icontentsConfig, imenuContentsToShow, out contentsToShow );

            if( !IS_LOCK ) {
                requestId = reqId;
                ShowContents( contentsToShow.ToArray( ) );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( ShowContentsAction, reqId, contentsToShow.ToArray( ) ) );
            }
        }
        #endregion

        #region ShowContentsAndHideAll
        public void ShowContentsAndHideAll( params int[] imenuContentsToShow ) {
            if( !IS_LOCK ) {
                SetLock( true, GetHashCode( ) );
                ShowContentsAndHideAllAction( string.Empty, imenuContentsToShow );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( ShowContentsAndHideAllAction, requestId, imenuContentsToShow ) );
            }
        }

        public void ShowContentsAndHideAll( int[] icontentsConfig, params int[] imenuContentsToShow ) {
            System.Collections.Generic.List<int> contentsToShow;
            MergeContentsList( icontentsConfig, imenuContentsToShow, out contentsToShow );
            ShowContentsAndHideAll( contentsToShow.ToArray( ) );
        }

        /// <summary>
        /// Fills the show list, then puts every currently active content that is not in it on the
        /// hide list.
        /// </summary>
        private void ShowContentsAndHideAllAction( string reqId, int[] icontentsToShow ) {
            SettingForShowContentsAndStorePrevious( icontentsToShow );
            HideAllButNot( menuContentsToShow );
            StartMenuExecution( );
        }

        /// <summary>
        /// The int[] argument resolves to the params overload, which takes the lock. The queued
        /// request wraps this same public method, so when it runs it checks the lock again instead
        /// of going straight to the action.
        /// </summary>
        public void ShowContentsAndHideAll( string reqId, int[] icontentsConfig ) {
            if( !IS_LOCK ) {
                requestId = reqId;
                ShowContentsAndHideAll( icontentsConfig );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( ShowContentsAndHideAll, reqId, icontentsConfig ) );
            }
        }

        public void ShowContentsAndHideAll( string reqId, int[] icontentsConfig, params int[] imenuContentsToShow ) {

            System.Collections.Generic.List<int> contentsToShow;
            MergeContentsList( icontentsConfig, imenuContentsToShow, out contentsToShow );

            // With no extra params this resolves to the (string, int[]) overload above.
            ShowContentsAndHideAll( reqId, contentsToShow.ToArray( ) );
        }
        #endregion

        #region ShowContentsPushUndoAndHideAll
        /// <summary>
        /// The undo snapshot is taken before the new contents are requested, so popping it returns
        /// to the configuration active before this call.
        /// </summary>
        public void ShowContentsPushUndoAndHideAll( params int[] imenuContentsToShow ) {
            if( !IS_LOCK ) {
                PushUndo( imenuContentsToShow );
                ShowContentsAndHideAll( imenuContentsToShow );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( ShowContentsPushUndoAndHideAllAction, requestId, imenuContentsToShow ) );
            }
        }

        public void ShowContentsPushUndoAndHideAll( int[] icontentsConfig, params int[] imenuContentsToShow ) {
            System.Collections.Generic.List<int> contentsToShow;
            MergeContentsList( icontentsConfig, imenuContentsToShow, out contentsToShow );
            ShowContentsPushUndoAndHideAll( contentsToShow.ToArray( ) );
        }

        private void ShowContentsPushUndoAndHideAllAction( string reqId, int[] icontentsToShow ) {
            PushUndo( icontentsToShow );
            ShowContentsAndHideAllAction( reqId, icontentsToShow );
        }

        /// <summary>
        /// Snapshots the currently active contents, skipping those flagged as hidden by a popup;
        /// the icontentsToShow argument is not read. Example: active 3, 7 and 9 with 7 flagged
        /// pushes [3, 9]. Nothing is pushed when no eligible content is active, so a later undo
        /// pops an older entry.
        /// </summary>
        private void PushUndo( int[] icontentsToShow ) {
            int[] activeContents = GetActiveMenuContents( );

            System.Collections.Generic.List<int> contentsToPushToUndo = new System.Collections.Generic.List<int>( );

            for( int contentIndex = 0; contentIndex < activeContents.Length; contentIndex++ ) {
                if( GetMenuContent( activeContents [contentIndex] ).GetHasHidedFromPopUp( ) == false ) {
                    contentsToPushToUndo.Add( activeContents [contentIndex] );
                }
            }

            if( contentsToPushToUndo.Count > 0 ) {
                MenuConfigurationStateInfo menuConf = new MenuConfigurationStateInfo( contentsToPushToUndo.ToArray( ) );
                AddMenuContentsInfoToStack( menuConf );
            }
        }

        public void ShowContentsPushUndoAndHideAll( string reqId, int[] icontentsConfig, params int[] imenuContentsToShow ) {

            System.Collections.Generic.List<int> contentsToShow;
            MergeContentsList( icontentsConfig, imenuContentsToShow, out contentsToShow );

            if( !IS_LOCK ) {
                requestId = reqId;
                ShowContentsPushUndoAndHideAll( contentsToShow.ToArray( ) );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( ShowContentsPushUndoAndHideAllAction, reqId, contentsToShow.ToArray( ) ) );
            }
        }

        /// <summary>
        /// Undo path: disables UI colliders, then re-requests the stored contents and hides every
        /// other active one; UndoContentsAction takes the lock before calling this.
        /// </summary>
        private void UndoShowContentsAndHideAll( int[] icontentsToShow ) {

            DisableUIColliders( );
            SettingForShowContentsAndStorePrevious( icontentsToShow );
            HideAllButNot( menuContentsToShow );
            StartMenuExecution( );
        }
        #endregion

        #endregion

        #region Store/Restore Contents
        /// <summary>
        /// Pushes a content-list undo entry directly, without checking the lock or changing any
        /// visibility.
        /// </summary>
        public void StoreContents( params int[] imenuContentsToPush ) {
            MenuConfigurationStateInfo menuConf = new MenuConfigurationStateInfo( imenuContentsToPush );
            AddMenuContentsInfoToStack( menuConf );
        }

        public void StoreContents( int[] icontentsConfigToPush, params int[] imenuContentsToPush ) {
            System.Collections.Generic.List<int> contentsToShow;
            MergeContentsList( icontentsConfigToPush, imenuContentsToPush, out contentsToShow );
            StoreContents( contentsToShow.ToArray( ) );
        }
        #endregion

        #region RestorePreviousContents
        /// <summary>
        /// Runs immediately without checking or taking the lock, even while another operation holds
        /// it.
        /// </summary>
        public void RestorePreviousContents( params int[] icontentsToShow ) {
            SettingForShowContents( icontentsToShow );
            HideAllButNot( menuContentsToShow );
            StartMenuExecution( );
        }

        /// <summary>
        /// Sets requestId regardless of the lock, unlike the lock-checking overloads.
        /// </summary>
        public void RestorePreviousContents( string reqId, params int[] icontentsToShow ) {
            requestId = reqId;
            RestorePreviousContents( icontentsToShow );
        }
        #endregion

        #region Utils
        /// <summary>
        /// Only forwards to SettingForShowContents.
        /// </summary>
        private void SettingForShowContentsAndStorePrevious( params int[] icontentsToShow ) {
            SettingForShowContents( icontentsToShow );
        }

        private void SettingForShowContents( params int[] icontentsToShow ) {
            ResetInfo( );
            AddContentsToShow( icontentsToShow );
        }

        /// <summary>
        /// Int32.GetHashCode returns the value itself, so ids are added unchanged: 12 stays 12.
        /// </summary>
        private void AddContentsToShow( int[] icontentsToShow ) {
            for( int i = 0; i < icontentsToShow.Length; i++ ) {
                menuContentsToShow.Add( icontentsToShow [i].GetHashCode( ) );
            }
        }
        #endregion
        #endregion

        #region HideContents
        #region HideAll

        /// <summary>
        /// Takes the lock and runs at once when free; when held, the queued request carries no
        /// request id.
        /// </summary>
        public void HideAll( ) {
            if( !IS_LOCK ) {
                SetLock( true, GetHashCode( ) );
                HideAllAction( );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( HideAllAction ) );
            }
        }

        /// <summary>
        /// Targets every registered menu content whose IsActive is true; popup registrations are
        /// not included.
        /// </summary>
        private void HideAllAction( ) {
            ResetInfo( );
            foreach( VisualComponent visualComponent in menuContents.Values ) {
                if( visualComponent.IsActive ) {
                    menuContentsToHide.Add( visualComponent.GetContentId( ) );
                }
            }

            StartMenuExecution( );
        }

        /// <summary>
        /// reqID is stored only while the lock is free; when the lock is held, the queued HideAll
        /// request does not keep it.
        /// </summary>
        public void HideAll( string reqID ) {
            if( !IS_LOCK ) {
                requestId = reqID;
            }
            HideAll( );
        }

        /// <summary>
        /// Appends to menuContentsToHide without clearing it, so callers run ResetInfo first
        /// through SettingForShowContents.
        /// </summary>
        private void HideAllButNot( System.Collections.Generic.List<int> imenuContentsToShow ) {
            int[] activeConents = GetActiveMenuContents( );

            foreach( int content in activeConents ) {
                if( !imenuContentsToShow.Contains( content ) ) {
                    menuContentsToHide.Add( content );
                }
            }
        }
        #endregion

        /// <summary>
        /// Passes the current requestId field both when running at once and when queuing.
        /// </summary>
        public void HideContents( params int[] icontentsConfigToHide ) {
            if( !IS_LOCK ) {
                SetLock( true, GetHashCode( ) );
                HideContentsAction( requestId, icontentsConfigToHide );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( HideContentsAction, requestId, icontentsConfigToHide ) );
            }
        }

        public void HideContents( int[] icontentsConfigToHide, params int[] imenuContentsToHide ) {

            System.Collections.Generic.List<int> contentsToHide;
            MergeContentsList( icontentsConfigToHide, imenuContentsToHide, out contentsToHide );
            HideContents( contentsToHide.ToArray( ) );
        }

        public void HideContents( string reqId, int[] icontentsConfigToHide, params int[] imenuContentsToHide ) {

            System.Collections.Generic.List<int> contentsToHide;
            MergeContentsList( icontentsConfigToHide, imenuContentsToHide, out contentsToHide );
            if( !IS_LOCK ) {
                requestId = reqId;
                HideContents( contentsToHide.ToArray( ) );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( HideContentsAction, reqId, contentsToHide.ToArray( ) ) );
            }
        }

        /// <summary>
        /// Clears the scratch lists, then targets exactly the given ids; it does not check that
        /// they are registered or active.
        /// </summary>
        private void HideContentsAction( string reqId, int[] imenuContentsToHide ) {
            ResetInfo( );

            for( int i = 0; i < imenuContentsToHide.Length; i++ ) {
                menuContentsToHide.Add( imenuContentsToHide [i].GetHashCode( ) );
            }
            StartMenuExecution( );
        }
        #endregion

        /// <summary>
        /// Returns ids of registered menu components with IsActive set, in dictionary enumeration
        /// order; the array is empty when none are active.
        /// </summary>
        public int[] GetActiveMenuContents( ) {
            System.Collections.Generic.List<int> activeContents = new System.Collections.Generic.List<int>( );
            foreach( VisualComponent visualComponent in menuContents.Values ) {
                if( visualComponent.IsActive ) {
                    activeContents.Add( visualComponent.GetContentId( ) );
                }
            }
            return activeContents.ToArray( );
        }

        /// <summary>
        /// Private overload used after a popup's parameters are set; resetting the scratch lists
        /// first means only the popup is targeted for showing.
        /// </summary>
        private void ShowPopup( int popupContentToShow ) {
            ResetInfo( );
            currentPopup = popupContentToShow;
            menuContentsToShow.Add( currentPopup );
            StartMenuExecution( );
        }

        #region Utils
        /// <summary>
        /// Also clears internalChangeState, which only PrepareToChangeState sets to true.
        /// </summary>
        private void ResetInfo( ) {
            internalChangeState = false;
            menuContentsToShow.Clear( );
            menuContentsToHide.Clear( );
        }

        private void UnSubscribeAll( ) {
            menuContents.Clear( );
        }

        /// <summary>
        /// Forgets all menu registrations, undo entries, observers and queued requests; popup
        /// registrations, atlas loaders and the lock are kept.
        /// </summary>
        public void Clear( ) {
            UnSubscribeAll( );
            menuConfsStack.Clear( );
            observers.Clear( );
            InternalClear( );
            currentPopup = 0;
            isInputEnable = true;
        }

        /// <summary>
        /// MenuCollider.DisableUIColliders switches its BoxCollider on, while isInputEnable becomes
        /// false.
        /// </summary>
        public void DisableUIColliders( ) {
            isInputEnable = false;
            menuCollider.DisableUIColliders( );
        }

        public void EnableUIColliders( ) {
            isInputEnable = true;
            menuCollider.EnableUIColliders( );
        }

        /// <summary>
        /// Creates one AtlasSceneLoader per AtlasInfo; the indexer overwrites any loader already
        /// stored for the same scene id, so the last entry wins.
        /// </summary>
        public void SetAtlasSceneLoader( AtlasScenesLoader atlasScenesLoader ) {
            foreach( AtlasScenesLoader.AtlasInfo atlasInfo in atlasScenesLoader.GetAtlasInfo( ) ) {
                AtlasSceneLoader sceneLoader = new AtlasSceneLoader( atlasInfo.atlasConfId, atlasInfo.sceneId, atlasInfo.atlasConf );
                atlasSceneLoader [atlasInfo.sceneId] = sceneLoader;
            }
        }

        #endregion

        #region Undo
        /// <summary>
        /// Unlike the show calls, this does not take the lock itself when free; UndoContentsAction
        /// takes it only for a content-list entry.
        /// </summary>
        public void UndoContents( ) {
            if( !IS_LOCK ) {
                UndoContentsAction( );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( UndoContentsAction ) );
            }
        }

        /// <summary>
        /// An empty stack does nothing. A state entry goes to FSM.Instance.ChangeState without the
        /// lock; a content entry takes the lock and re-shows that list while hiding all other
        /// active contents.
        /// </summary>
        private void UndoContentsAction( ) {
            if( menuConfsStack.Count > 0 ) {
                MenuConfigurationStateInfo stateInfo = menuConfsStack.Pop( );
                if( stateInfo.HasState( ) ) {
                    UndoChangeState( stateInfo.stateId );
                } else {
                    SetLock( true, GetHashCode( ) );
                    UndoShowContentsAndHideAll( stateInfo.menuConfs );
                }
            }
        }

        private void AddMenuContentsInfoToStack( MenuConfigurationStateInfo menuConfs ) {
            menuConfsStack.Push( menuConfs );
        }

        public void SetRequestId( string reqId ) {
            requestId = reqId;
        }

        public void ClearUndo( ) {
            menuConfsStack.Clear( );
        }
        #endregion

        #region Destructor
        ~MenuController( ) {
            menuContents.Clear( );
            menuContentsToShow.Clear( );
            menuContentsToHide.Clear( );
            menuConfsStack.Clear( );
            observers.Clear( );
            atlasSceneLoader.Clear( );
            popUpContentsToHide.Clear( );
            menuContentInfoToNotify = null;
            observers = null;
            popUpContentsToHide = null;
            menuContents = null;
            menuConfsStack = null;
            menuContentsToHide = null;
            menuContentsToShow = null;
            atlasSceneLoader = null;
        }
        #endregion

        #region Events

        /// <summary>
        /// Clears requestId before invoking handlers, so a handler that starts a new request with
        /// an id keeps it; with no subscribers, requestId is left as it is.
        /// </summary>
        protected void OnRaiseOnMenuFinished( string reqId ) {
            if( OnMenuFinished != null ) {
                requestId = string.Empty;
                OnMenuFinished( reqId );
            }
        }
        #endregion

        /// <summary>
        /// Config ids first, then the extra ids, with duplicates kept: ([1, 2], [2, 5]) gives [1,
        /// 2, 2, 5]. A null array throws NullReferenceException.
        /// </summary>
        private void MergeContentsList( int[] icontentsConfig, int[] icontents, out System.Collections.Generic.List<int> contents ) {
            contents = new System.Collections.Generic.List<int>( );
            for( int index = 0; index < icontentsConfig.Length; index++ ) {
                contents.Add( icontentsConfig [index] );
            }
            for( int index = 0; index < icontents.Length; index++ ) {
                contents.Add( icontents [index] );
            }
        }

        #region IObservable
        /// <summary>
        /// A duplicate subscription returns null instead of an unsubscriber.
        /// </summary>
        public System.IDisposable Subscribe( System.IObserver<MenuContentInfo> obs ) {
            if( !observers.Contains( obs ) ) {
                observers.Add( obs );
                return new ObservableUnsubscriber<MenuContentInfo>( observers, obs );
            }
            return null;
        }

        public bool IsInputEnable {
            get {
                return isInputEnable;
            }
        }

        /// <summary>
        /// Calls OnNext on each observer in subscription order.
        /// </summary>
        protected void Notify( MenuContentInfo menuContentInfo ) {
            foreach( System.IObserver<MenuContentInfo> observer in observers ) {
                observer.OnNext( menuContentInfo );
            }
        }
        #endregion

        #region IMenuContent
        public bool InExecution( ) {
            return IS_LOCK;
        }

        #endregion

        #region Pop Ups
        /// <summary>
        /// The as cast gives null when the stored component is not a MenuContentType, as well as
        /// when the id is unknown.
        /// </summary>
        public MenuContentType GetMenuContent<MenuContentType>( int menuContentId ) where MenuContentType : IMenuContent {
            return GetMenuContent( menuContentId ) as MenuContentType;
        }

        public MenuContentType GetPopupContent<MenuContentType>( int popupContentId ) where MenuContentType : IPopupContent {
            return GetPopupContent( popupContentId ) as MenuContentType;
        }

        private VisualComponent GetMenuContent( int menuContentId ) {
            return FindInVisualComponent( menuContents, menuContentId );
        }

        private VisualComponent GetPopupContent( int popupContentId ) {
            return FindInVisualComponent( popupContents, popupContentId );
        }

        /// <summary>
        /// Calls UIController.Loader.LoadSubsistem for the id before the lookup, on every call, for
        /// menus and popups alike; the loader instantiates each resource at most once. Unknown ids
        /// yield null.
        /// </summary>
        private VisualComponent FindInVisualComponent( System.Collections.Generic.Dictionary<int, VisualComponent> iDict, int iContentId ) {
            UIController.Loader.LoadSubsistem( iContentId );
            return iDict.ContainsKey( iContentId ) ? iDict [iContentId] : null;
        }
        #endregion

        /// <summary>
        /// Takes the lock and runs at once when free; when held, the queued request carries an
        /// empty request id.
        /// </summary>
        public void ShowPopup( int idPopupContent, PopUpParameters param ) {
            if( !IS_LOCK ) {
                SetLock( true, GetHashCode( ) );
                ShowPopupAction( string.Empty, idPopupContent, param );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( ShowPopupAction, string.Empty, idPopupContent, param ) );
            }
        }

        /// <summary>
        /// Plays the popup sound, hides or stashes the contents listed in param, routes the popup's
        /// press back to RemovePopup, then shows the popup; a null param throws
        /// NullReferenceException.
        /// </summary>
        private void ShowPopupAction( string reqId, int idPopupContent, PopUpParameters param ) {
            GameFXManager.Instance.PlayShowPopUp( );
            popContent = true;

            if( param.contentsToHide != null ) {
                System.Collections.Generic.List<int> contentToHide = null;
                System.Collections.Generic.List<int> contentToHideAndPushUndo = null;

                SelectContentsToHide( param.contentsToHide, out contentToHide, out contentToHideAndPushUndo );

                // When reached from ShowPopup the lock is already held, so this HideContents call
                // is queued as a pending request rather than run now.
                if( contentToHide.Count > 0 ) {
                    HideContents( contentToHide.ToArray( ) );
                }
                // These contents are hidden at once: an undo snapshot is pushed and their
                // GameObjects are deactivated directly, without going through StartMenuExecution.
                if( contentToHideAndPushUndo.Count > 0 ) {
                    HideContentsPushUndo( contentToHideAndPushUndo.ToArray( ) );
                }
            }

            param.onPopUpPressed = RemovePopup;

            // If no popup is registered under the id, GetPopupContent returns null and
            // SetParameters throws NullReferenceException.
            IPopupContent popUp = GetPopupContent<IPopupContent>( idPopupContent );
            popUp.SetParameters( param );
            // Shows the popup by its own content id; this overload resets the scratch lists first.
            ShowPopup( popUp.GetContentId( ) );
        }

        /// <summary>
        /// Stores reqId only while the lock is free; the queued path hands reqId to the action,
        /// which does not read it.
        /// </summary>
        public void ShowPopup( string reqId, int idPopupContent, PopUpParameters param ) {
            if( !IS_LOCK ) {
                requestId = reqId;
                ShowPopup( idPopupContent, param );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( ShowPopupAction, reqId, idPopupContent, param ) );
            }
        }

        /// <summary>
        /// The snapshot is pushed before flagging, so the contents hidden here are still in it; the
        /// flag then keeps them out of later PushUndo snapshots. An id with no registered component
        /// makes GetMenuContent return null and the loop throw.
        /// </summary>
        private void HideContentsPushUndo( int[] contents ) {
            if( contents.Length > 0 ) {
                PushUndo( contents );
                for( int indexContent = 0; indexContent < contents.Length; indexContent++ ) {
                    VisualComponent visualComponent = GetMenuContent( contents [indexContent] );
                    visualComponent.SetHasHidedFromPopUp( true );
                    visualComponent.gameObject.SetActive( false );
                }
            }
        }

        /// <summary>
        /// Splits entries by contentToPushUndo: true goes to the undo list, false to the plain hide
        /// list.
        /// </summary>
        private void SelectContentsToHide( PopupContentsToHideInfo[] contentsInfo, out System.Collections.Generic.List<int> contentToHide, out System.Collections.Generic.List<int> contentToHideAndPushUndo ) {
            contentToHide = new System.Collections.Generic.List<int>( );
            contentToHideAndPushUndo = new System.Collections.Generic.List<int>( );

            for( int infoIndex = 0; infoIndex < contentsInfo.Length; infoIndex++ ) {
                if( contentsInfo [infoIndex].contentToPushUndo ) {
                    contentToHideAndPushUndo.Add( contentsInfo [infoIndex].contentToHide );
                } else {
                    contentToHide.Add( contentsInfo [infoIndex].contentToHide );
                }
            }
        }

        /// <summary>
        /// Restores popup-hidden contents only through the undo stack, popping whatever entry is
        /// newest; that is the HideContentsPushUndo snapshot if nothing was pushed after it.
        /// </summary>
        public void ShowContentsHidedFromPopUp( ) {
            UndoContents( );
        }

        /// <summary>
        /// Targets only the popup for hiding, sets popContent and clears previousStateId before
        /// starting execution.
        /// </summary>
        private void RemovePopupAction( int popupId ) {
            GameFXManager.Instance.PlayHidePopUp( );
            ResetInfo( );
            menuContentsToHide.Add( popupId );
            popContent = true;
            previousStateId = null;
            StartMenuExecution( );
        }

        /// <summary>
        /// Installed as onPopUpPressed by ShowPopupAction; queues while the lock is held, like the
        /// other entry points.
        /// </summary>
        public void RemovePopup( int popupId ) {
            if( !IS_LOCK ) {
                SetLock( true, GetHashCode( ) );
                RemovePopupAction( popupId );
            } else {
                pendingRequestQueue.Enqueue( new MenuContentPendingRequest( RemovePopupAction, popupId ) );
            }
        }
    }
}
