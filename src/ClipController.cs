/// <summary>
/// Preloads every clip that AnimationLibrary names, once per instance, and reports completion
/// through both Preload's callback and the OnPreloadFinished event. loadCount starts at one and one
/// Loading lock is taken before the loop. Each clip missing from FootballResourceManager adds one
/// count and one lock, and each OnClipLoaded call removes one of each. The closing
/// OnClipLoaded(null) removes the extra count, so completion fires only after the loop and all
/// started loads finish, even if nothing needed loading. The constructor ignores its arguments.
/// </summary>
public class ClipController
{
	public event System.Action OnPreloadFinished;

	public ClipController( PlayerManager.PlayerCachedData player, 
						   PlayerManager.PlayerCachedData teammates, 
						   PlayerManager.PlayerCachedData opponents,
						   PlayerManager.PlayerCachedData teamGoalkeeper,
						   PlayerManager.PlayerCachedData opponentGoalkeeper)
	{
	}

	public void Preload( System.Action onPreloadFinished )
	{
		if( this.preloaded == false )
		{
			this.preloaded = true;
			this.preloadFinished = onPreloadFinished;
			
			// One extra count and lock held while the loads are started, released after the loop.
			this.loadCount = 1;
			Loading.Lock();
			
			string[] clipNames = AnimationLibrary.Instance.GetAllClipsName();
			for( int i = 0; i < clipNames.Length; ++i )
			{
				this.PreloadClip( clipNames[i] );
			}
			this.OnClipLoaded( null );
		}
	}

	private void PreloadClip( string clipId )
	{
		PlayerAnimClipLoaderParam loadParam = new PlayerAnimClipLoaderParam();
		loadParam.clipId = clipId;
		if( FootballResourceManager.Instance.Contains(loadParam) == false )
		{
			++this.loadCount;
			Loading.Lock();
			FootballResourceManager.Instance.Create( loadParam, OnClipLoaded );
		}
	}

	void OnClipLoaded(BaseResourceParams baseParam)
	{
		Loading.Unlock();
		if( --this.loadCount <= 0 )
		{
			if( this.preloadFinished != null )
				this.preloadFinished();
			
			if( this.OnPreloadFinished != null )
				this.OnPreloadFinished();
		}
	}

	// VARIABLES ------------------------

	int loadCount;
	System.Action preloadFinished;
	bool preloaded;
}
