/*
 * Lazily created singleton launcher that registers the game's six modes on init and adds
 * mode-specific helpers on top of GameModeLauncher. Setup sequence and match-data requests go to
 * either the running mode or a given mode, cast to ZenmeLorBaseGameMode. The data-carrying
 * BeginMode overloads store the data on the mode before starting it, so the mode's begin and
 * loading work can read it.
 */
using MatchDataConverter;

namespace GameModes {
public class ZenmeLorGameModeLauncher : GameModeLauncher
{
  #region SINGLETON
  private static ZenmeLorGameModeLauncher instance = null;
  public static ZenmeLorGameModeLauncher Instance
  {
    get
    {
      // Created on first access; the private constructor keeps other code from creating more
      // instances.
      if (instance == null)
        instance = new ZenmeLorGameModeLauncher();
      return instance;
    }
  }

  private ZenmeLorGameModeLauncher()
  { }

  #endregion

  protected override void OnInit() {
    AddGameMode(GameMode.SingleplayerMatch, new SingleplayerMatchGameMode());
    AddGameMode(GameMode.EnhancedTraining, new EnhancedTrainingGameMode());
    AddGameMode(GameMode.ChallengeTraining, new ChallengeTrainingGameMode());
    AddGameMode(GameMode.Tutorial, new TutorialGameMode());

    AddGameMode(GameMode.MultiplayerTrain, new MultiplayerTrainGameMode());
    AddGameMode(GameMode.MultiplayerMatch, new MultiplayerMatchGameMode());
  }

  public string GetSetupSequence() {
    return GetSetupSequence(RunningGameMode);
  }

  public string GetSetupSequence(GameMode gameMode) {
    var sgm = GetGameMode<ZenmeLorBaseGameMode>(gameMode);
    // When no ZenmeLorBaseGameMode is found for the mode, an empty string is returned instead of a
    // sequence.
    return sgm != null ? sgm.SetupSequence : string.Empty;
  }

  public void CreateMatchData(ref FootballMatchData matchData) {
    CreateMatchData(RunningGameMode, ref matchData);
  }

  public void CreateMatchData(GameMode gameMode, ref FootballMatchData matchData) {
    var sgm = GetGameMode<ZenmeLorBaseGameMode>(gameMode);
    // matchData is left untouched when no matching mode is found.
    if (sgm != null)
      sgm.CreateMatchData(ref matchData);
  }

  public void BeginMode(GameMode gameMode, ZenmeLorGameModeConf conf) {
    BeginMode<ZenmeLorGameModeConf>(gameMode, conf);
  }

  public void BeginMode<TConf, TData>(GameMode gameMode, TConf conf, TData data) where TConf : ZenmeLorGameModeConf where TData : ZenmeLorGameModeData {
    // Unlike GetSetupSequence, these data helpers call into the mode without a null check, so the
    // mode has to be registered and of this base type.
    this.GetGameMode<ZenmeLorBaseGameMode>(gameMode).SetData<TData>(data);
    BeginMode<TConf>(gameMode, conf);
  }

  public void BeginModeWithData<TData>(GameMode gameMode, TData data) where TData : ZenmeLorGameModeData {
    this.GetGameMode<ZenmeLorBaseGameMode>(gameMode).SetData<TData>(data);
    BeginMode(gameMode);
  }

  public bool ConfigureMode(GameMode gameMode, ZenmeLorGameModeConf conf) {
    return this.ConfigureMode<ZenmeLorGameModeConf>(gameMode, conf);
  }

  public TGameModeData GetData<TGameModeData>(GameMode gameMode) where TGameModeData : ZenmeLorGameModeData {
    return this.GetGameMode<ZenmeLorBaseGameMode>(gameMode).GetData<TGameModeData>();
  }

  public void SetData<T>(GameMode gameMode, T data) where T : ZenmeLorGameModeData {
    this.GetGameMode<ZenmeLorBaseGameMode>(gameMode).SetData<T>(data);
  }
}
}
