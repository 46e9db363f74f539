/*
 * Abstract game mode that turns begin and end into FSM state changes and runs loading work when
 * those states are entered. OnBegin and OnEnd each subscribe HandleOnEnteringState and then switch
 * the FSM to the loading-game or loading-menu state. The handler compares the entered state's hash
 * with the stored hashes; on a match it unsubscribes and calls LoadingGame or LoadingMenu. The
 * transitedInGame flag makes the two loading hooks alternate, so repeated entries into the same
 * loading state do nothing. Subclasses supply the loading hooks, the setup sequence and the match
 * data, and hold shared mode data.
 */
using FootballManagement;
using MatchDataConverter;

namespace GameModes {
  public class ZenmeLorGameModeConf {}

  public abstract class ZenmeLorBaseGameMode : ConfigurableGameMode<ZenmeLorGameModeConf> {
    public const string DEFAULT_LOADING_GAME_STATE = "loading_game_mode";
    public const string DEFAULT_LOADING_MENU_STATE = "loading_game_menu";

    /// <summary>
    /// True between a completed game loading and the next menu loading. It starts false, so a menu
    /// loading before any game loading is ignored.
    /// </summary>
    private bool transitedInGame = false;

    private FSMEventsNotifier fsmNotifier;

    private string loadingGameStateId;
    private string loadingMenuStateId;

    private int loadingGameStateHash;
    private int loadingMenuStateHash;

    protected ZenmeLorGameModeData gameModeData;

    public ZenmeLorBaseGameMode(GameMode gameMode, GameModeGroup group)
      : this(gameMode, group, new ZenmeLorGameModeData(), DEFAULT_LOADING_GAME_STATE, DEFAULT_LOADING_MENU_STATE) { }

    public ZenmeLorBaseGameMode(GameMode gameMode, GameModeGroup group, string loadingGameState, string loadingMenuState)
      : this(gameMode, group, new ZenmeLorGameModeData(), loadingGameState, loadingMenuState) { }

    public ZenmeLorBaseGameMode(GameMode gameMode, GameModeGroup group, ZenmeLorGameModeData data, string loadingGameState, string loadingMenuState) : base(gameMode, group) {
      this.loadingGameStateId = loadingGameState;
      this.loadingMenuStateId = loadingMenuState;

      // HandleOnEnteringState compares these hashes with the hash reported on state entry, so a
      // state matches only when that hash equals the hash of these ids.
      this.loadingGameStateHash = loadingGameStateId.GetHashCode();
      this.loadingMenuStateHash = loadingMenuStateId.GetHashCode();

      this.gameModeData = data;

      this.fsmNotifier = new FSMEventsNotifier();
      this.fsmNotifier.Init();
    }

    /// <summary>
    /// States other than the two loading states leave the subscription in place. The first loading
    /// state entered removes it, so one begin or end yields at most one loading call.
    /// </summary>
    private void HandleOnEnteringState(int stateHash) {
      if (stateHash == loadingGameStateHash) {
        fsmNotifier.OnEnteringState -= HandleOnEnteringState;
        LoadingGame();
      } else if (stateHash == loadingMenuStateHash) {
        fsmNotifier.OnEnteringState -= HandleOnEnteringState;
        LoadingMenu();
      }
    }

    private void LoadingGame() {
      if (!transitedInGame) {
        OnLoadingGame();
        transitedInGame = true;
      }
    }

    private void LoadingMenu() {
      if (transitedInGame) {
        OnLoadingMenu();
        transitedInGame = false;
      }
    }

    protected override bool OnBegin() {
      // Subscribing before ChangeState means a state entry reported during ChangeState is still
      // seen.
      this.fsmNotifier.OnEnteringState += HandleOnEnteringState;
      FSM.Instance.ChangeState(loadingGameStateId);
      return true;
    }

    protected override bool OnEnd() {
      this.fsmNotifier.OnEnteringState += HandleOnEnteringState;
      FSM.Instance.ChangeState(loadingMenuStateId);
      return true;
    }

    protected abstract void OnLoadingGame();
    protected abstract void OnLoadingMenu();

    /// <summary>
    /// Uses as, so stored data of another type yields null rather than an exception.
    /// </summary>
    public TGameModeData GetData<TGameModeData>() where TGameModeData : ZenmeLorGameModeData {
      return gameModeData as TGameModeData;
    }

    public void SetData<TGameModeData>(TGameModeData data) where TGameModeData : ZenmeLorGameModeData {
      this.gameModeData = data;
    }

    // Inner stuff
    public string SetupSequence { get { return OnGetSetupSequence(); } }
    public void CreateMatchData(ref FootballMatchData matchData) { OnCreateMatchData(ref matchData); }

    // Abstract stuff
    abstract protected string OnGetSetupSequence();
    abstract protected void OnCreateMatchData(ref FootballMatchData matchData);
  }
}
