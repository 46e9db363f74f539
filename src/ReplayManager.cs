/*
 * Singleton for replay recording that supports nothing: the support and recording flags are always
 * false, and the record and view methods do nothing. HasReplay mirrors the public hasReplay field,
 * which ClearReplay resets before raising OnHasNoReplay.
 */
using System;

public sealed class ReplayManager
{	
  private static readonly ReplayManager instance;
    
  #region Constructor
    
	private ReplayManager(){ }
  
  /// <summary>
  /// The static constructor builds the single instance and runs Init before Instance can return it.
  /// </summary>
  static ReplayManager()
  {
		instance = new ReplayManager();
    instance.Init();
  }
	
	public static ReplayManager Instance { get { return instance; } }
  
  #endregion
  
  #region Events
  
  public event Action<int> OnUploadStarted = null;
  public event Action<int> OnUploadCompleted = null;
  
  public event Action OnHasNoReplay = null;
  
  public bool ReplayIsSupported
	{
    get { return false; }
	}
  
  public bool ReplayIsSupportedByHardware
  {
    get { return false; }
  }
  
  public bool HasReplay
  {
    get { return hasReplay; }
  }
  
  public bool IsRecording
  {
    get { return false; }
  }
  
  #endregion
  
  public bool hasReplay = false;
  
  #region Public methods
  
  public void StartRecording()
  {
  }
  
  public void StopRecording()
  {
  }
  
  public void ClearReplay()
  {
    hasReplay = false;
    if(OnHasNoReplay != null) { OnHasNoReplay(); }
  }
  
  public void ViewReplay()
  {
  }
  
  #endregion
  
  #region Core
  
  private void Init()
  {
  }
  
  #endregion
  
  #region Event handlers
  
  /// <summary>
  /// Posts the share metric, then forwards the video id to OnUploadStarted subscribers; the
  /// completion handler below does the same for OnUploadCompleted.
  /// </summary>
  private void HandleUploadDidStart(int videoId)
  {
    MetricsEvents.PostStartedShareReplay();
    if( OnUploadStarted != null)
    {
      OnUploadStarted(videoId);
    }
  }
  
  private void HandleUploadDidComplete(int videoId)
  {
    MetricsEvents.PostCompletedShareReplay();
    if(OnUploadCompleted != null)
    {
      OnUploadCompleted(videoId);
    }
  }
  
  private void HandleReadyForRecording(Boolean enabled)
  {
    if(enabled)
    {
    }
  }
  
  #endregion
}
