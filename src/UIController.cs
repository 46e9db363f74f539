/*
 * Exposes two lazily created, process-wide instances: Loader builds a MenuLoader and Menu builds
 * the menu controller on first read, and later reads return the cached object.
 */
using UIMenu;

public class UIController {

    private static MenuLoader menuLoader;

    public static MenuLoader Loader {
        get {
            if( menuLoader == null ) {
                menuLoader = new MenuLoader( );
            }
            return menuLoader;
        }
    }

    private static MenuController menuController = null;

    public static MenuController Menu { 
        get {
            if ( menuController == null)
            {
                menuController = new MenuManager();
            }

            return menuController;
        }
    }
}
