/*
 * Payload type for MenuController observers: SetInfo records a content name, the name's string
 * hash as its int id, and a display state that defaults to DISAPPEAR.
 */
namespace UIMenu {
    public class MenuContentInfo {
        public int menuContent;
        public MenuContentStateInfo menuContentInfo = MenuContentStateInfo.DISAPPEAR;
        public string menuContentName = string.Empty;

        public void SetInfo( string contentName, MenuContentStateInfo stateInfo ) {
            menuContent = contentName.GetHashCode( );
            menuContentInfo = stateInfo;
            menuContentName = contentName;
        }
    }
}
