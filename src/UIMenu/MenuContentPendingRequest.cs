/*
 * Stores one deferred MenuController call: each constructor keeps a single delegate plus the
 * arguments that call needs. ExecutePendingRequest invokes that delegate with the stored arguments
 * and then drops every delegate reference, so a second call does nothing.
 */
namespace UIMenu {
    public class MenuContentPendingRequest {

        public delegate void OnRequest( string reqId, int[] imenuContents );
        public delegate void OnPopupRequest( string reqId, int idPopupContent, PopUpParameters param );
        public delegate void OnFSMRequest( int istate );
        public delegate void OnLoadSceneTextureAtlasRequest( string sceneId );
        public delegate void OnUndoRequest( );

        OnRequest onRequest;
        OnPopupRequest onPopupRequest;
        OnLoadSceneTextureAtlasRequest onLoadSceneRequest;
        OnFSMRequest onFsmRequest;
        OnUndoRequest onUndoRequest;

        public int[] menuContents;
        public int popupId;
        PopUpParameters popUpParam;
        int state;
        private string sceneId;
        private string requestId = string.Empty;

        /// <summary>
        /// Content show and hide requests keep the request id together with the content ids.
        /// </summary>
        public MenuContentPendingRequest( OnRequest reqIdPtr, string reqId, int[] imenuContents ) {
            onRequest = reqIdPtr;
            requestId = reqId;
            menuContents = imenuContents;
        }

        public MenuContentPendingRequest( OnPopupRequest reqIdPtr, string reqId, int ipopupId, PopUpParameters ipopupParamenters ) {
            onPopupRequest = reqIdPtr;
            requestId = reqId;
            popupId = ipopupId;
            popUpParam = ipopupParamenters;
        }

        /// <summary>
        /// Scene-atlas, FSM-state and undo requests leave requestId empty, since their delegates
        /// take no id.
        /// </summary>
        public MenuContentPendingRequest( OnLoadSceneTextureAtlasRequest reqIdPtr, string sceneId ) {
            onLoadSceneRequest = reqIdPtr;
            this.sceneId = sceneId;
        }

        public MenuContentPendingRequest( OnFSMRequest reqIdPtr, int istate ) {
            onFsmRequest = reqIdPtr;
            state = istate;
        }

        public MenuContentPendingRequest( OnUndoRequest reqIdPtr ) {
            onUndoRequest = reqIdPtr;
        }

        /// <summary>
        /// Checks the delegates in a fixed order (content, popup, FSM, undo, then scene atlas) and
        /// calls only the first non-null one; each constructor sets just one. Example: a request
        /// from the undo constructor finds onRequest, onPopupRequest and onFsmRequest null and
        /// calls onUndoRequest.
        /// </summary>
        public void ExecutePendingRequest( ) {
            if( onRequest != null ) {
                onRequest( requestId, menuContents );
            } else if( onPopupRequest != null ) {
                onPopupRequest( requestId, popupId, popUpParam );
            } else if( onFsmRequest != null ) {
                onFsmRequest( state );
            } else if( onUndoRequest != null ) {
                onUndoRequest( );
            } else if( onLoadSceneRequest != null ) {
                onLoadSceneRequest( sceneId );
            }

            // Clearing after the call makes the request one-shot; if the invoked delegate throws,
            // these lines do not run and the delegate stays set.
            onRequest = null;
            onPopupRequest = null;
            onLoadSceneRequest = null;
            onFsmRequest = null;
            onUndoRequest = null;
        }

        ~MenuContentPendingRequest( ) {
            onRequest = null;
            requestId = null;
            onPopupRequest = null;
            onFsmRequest = null;
            onUndoRequest = null;
            onLoadSceneRequest = null;
            sceneId = null;
        }
    }
}
