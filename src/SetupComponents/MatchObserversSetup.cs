/*
 * Subscribes the match's observers to the simulator: two score menus, the in-game message manager,
 * match timing, the commentary engine, the players and end-match watchers, the coach and the
 * players-in-match tracker. Each subscription handle goes to the base class, whose Deinit disposes
 * them all, so this class needs no Deinit of its own.
 */
namespace SetupComponents {
    public class MatchObserversSetup : ObserversSetup {
        private static readonly int id = "MatchObserversSetup".GetHashCode();

        private MatchObserversSetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static MatchObserversSetup Create() {
            return new MatchObserversSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            // The base Init creates the handle list, so it must run before any AddUnsubscriber
            // call.
            base.Init(setupData, setupComponents);
            UIMenu.CommentaryScoreContent commentaryScoreMenu = UIController.Menu.GetMenuContent<UIMenu.CommentaryScoreContent>("CommentaryScoreMenuContent".GetHashCode());
			UIMenu.InGameScoreMenuContent inGameScoreMenu = UIController.Menu.GetMenuContent<UIMenu.InGameScoreMenuContent>("InGameScoreMenuContent".GetHashCode());
            
			// The message content is dereferenced at once, so it must exist in the menu; the two
			// score contents are passed on as returned.
			UIMenu.UIInGameMessageManager inGameMessageManager = UIController.Menu.GetMenuContent<UIMenu.InGameMessageContent>("InGameMessageContent".GetHashCode()).IngameMessageManager;
			
			AddUnsubscriber (setupData.simulator.Subscribe (commentaryScoreMenu));
            AddUnsubscriber(setupData.simulator.Subscribe(inGameScoreMenu));
            AddUnsubscriber(setupData.simulator.Subscribe(setupComponents.gamePluginMatchTiming));
            // commEngine, coach and playersInMatch come from setupData, so the components that
            // assign them must already have run.
            AddUnsubscriber(setupData.simulator.Subscribe(setupData.commEngine));
            AddUnsubscriber(setupData.simulator.Subscribe(setupComponents.playersWatcher));
            AddUnsubscriber(setupData.simulator.Subscribe(setupComponents.endMatchWatcher));
            AddUnsubscriber(setupData.simulator.Subscribe(setupData.coach));
            AddUnsubscriber(setupData.simulator.Subscribe(setupData.playersInMatch));
            AddUnsubscriber (setupData.simulator.Subscribe (inGameMessageManager));
        }
    }
}
