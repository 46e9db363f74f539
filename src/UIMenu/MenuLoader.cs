/*
 * Instantiates menu subsystem prefabs from Resources on demand, at most once per resource name,
 * and initializes each through its IMenuSubsistem component. Loaded names are remembered by string
 * hash until ClearSubsistem empties the list.
 */
namespace UIMenu {
    public class MenuLoader {

        System.Collections.Generic.List<int> subsistemLoaded;

        public MenuLoader( ) {
            subsistemLoaded = new System.Collections.Generic.List<int>( );
        }

        /// <summary>
        /// Prefers the subsystem id for the content and falls back to the content's own resource
        /// path; when both are null, nothing is loaded.
        /// </summary>
        public void LoadSubsistem( int contentId ) {

            string subsistemResourceName = StaticConf.Game.MenuSubsistem.GetSubsistemID( contentId );

            if( subsistemResourceName == null ) {
                subsistemResourceName = StaticConf.Game.MenuContentResources.GetMenuContentsResourcePath( contentId );
            }

            if( subsistemResourceName != null ) {
                int subsitemID = subsistemResourceName.GetHashCode( );
                if( !subsistemLoaded.Contains( subsitemID ) ) {
                    subsistemLoaded.Add( subsitemID );
                    UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate( UnityEngine.Resources.Load( subsistemResourceName ) ) as UnityEngine.GameObject;
                    gameObject.GetComponent<IMenuSubsistem>( ).InitializeContents( );
                }
            }
        }

        public void UnloadSubsistem( string subsistemName ) {
            int subsistemId = subsistemName.GetHashCode( );

            if( subsistemLoaded.Contains( subsistemId ) ) {
            }

        }

        public void ClearSubsistem( ) {
            subsistemLoaded.Clear( );
        }
    }
}
