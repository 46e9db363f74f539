using UnityEngine;

//TELRANOR Here we will set a Anchor for some "gesture" GameObject
//the point is that this GO can't be a child of its anchor, because it should be independent
//one simple way to do this is to
//set an instance of a class that change the positions of the Highlighter to match its anchor
public class HighlighterOnObj : Highlighter {
	
	private AnchorToObj mAnchoring;

	[SerializeField]
	private bool alwaysFollowAnchor = false;
	
	#region Propriety
	
	public AnchorToObj AnchoredObj {
		get {
			
			return mAnchoring;
		}
		
		set {
			
			mAnchoring = value;
		}
	}
	
	#endregion
	
	#region Public methods
	
	public void Init(GameObject nAnchoredObj) {
		mAnchoring = new AnchorToObj();
		mAnchoring.Init( nAnchoredObj.transform );
	}
	public void Init(AnchorToObj nAnchoredObj) {
		mAnchoring = nAnchoredObj;
	}
	
	public void DeInit() {
		
		mAnchoring = null;
	}
	
	#endregion
	
	#region overrideMethods
	
	/// <summary>
	/// This hides the base method rather than overriding it, so the base's Play and Stop still call
	/// the base version without snapping to the anchor. An anchor must be set.
	/// </summary>
	public new void SetRenderersEnabled(bool nEnabled, bool nOneShot = false) {
		
		base.SetRenderersEnabled(nEnabled, nOneShot);
		
		// Snap to the anchor before the first step so the blink does not start at the old spot.
		transform.position = mAnchoring.GetPosition();
		
		if(hasToUpdateRenderers)
			UpdateRenderers();
	}
	
	#endregion
	
	#region Monobehaviours
	
	/// <summary>
	/// Unity calls this hidden Update for this type; the base step runs through the explicit call.
	/// An anchor must be set.
	/// </summary>
	private new void Update() {
		
		if(alwaysFollowAnchor || mCurrAlphaScaleIdx == 0) //il secondo caso imposta la posizione unamtantum dopo ogni ciclo del blink
			transform.position = mAnchoring.GetPosition();
		
		base.Update();
	}
	
	private new void OnDestroy() {
		
		mAnchoring = null;
		base.OnDestroy();
	}
	
	#endregion
}
