/*
 * Plays a one-shot ground highlight when this object touches the stadium ground. Init looks up the
 * stadium, caches its ground, and instantiates a highlighter prefab anchored to this object at
 * ground height. The trigger and collision handlers then play the highlight once, but only if
 * ActiveState is on and the highlighter is not already blinking.
 */
using UnityEngine;

public class OnCollisionHighlight : MonoBehaviour
{
	[SerializeField]
	private GameObject highligtherPrefab;
	
	private HighlighterOnObj mHighlighter;
	
	private GameObject mGround;
	private GameObject mStadium;
	
	private bool mActiveState;
	
	private bool mOneShot=true;
	
	#region Propriety
	
	public HighlighterOnObj highlighter {
		
		get {
			
			return mHighlighter;
		}
	}
	
	public bool OneShot {
		get
		{
			return mOneShot;
		}
		set
		{
			mOneShot = value;
		}
	}
	
	public bool ActiveState {
		
		get {
			
			return mActiveState;
		}
		
		set {
			
			mActiveState = value;
		}
	}
	
	public bool Initialized {
		get
		{ 
			return mHighlighter != null 
			    && mGround != null; 
		}
	}

	#endregion
	
	#region Monobehaviours
	
	private void Start() {
		
		if(!Initialized)
			Init();
		
		// Disabling only stops frame updates; Unity still sends trigger and collision messages to
		// disabled scripts.
		enabled = false;
	}

	private void OnDestroy() {
		
		DeInit();
		mHighlighter = null;
	}
	
	#endregion
	
	
	#region Public methodss
	
	//ottiene il riferimento al ground in Stadium e lo memorizza in mGround, poi crea l'Highlighter
	public void Init() {
		
		GameObject _match = MatchResourcesManager.Instance.GetObjectByID("Stadium");
		//basta che si cambi stadio che il controllo dopo sarà true
		if(_match != null && !_match.Equals(mStadium)) { 
				
		    mStadium = _match;
			mGround = mStadium.GetComponent<Stadium>().ground.gameObject;
		}
		MatchResourcesManager.Instance.ReleaseObject(_match);
		
		if(mHighlighter == null)
			mHighlighter = CreateGroundedHighlighter();
	}
	
	private HighlighterOnObj CreateGroundedHighlighter() {
		
		return CreateGroundedHighlighter( this.gameObject );
	}
	
	private HighlighterOnObj CreateGroundedHighlighter(GameObject anchoredObj) {
		
		HighlighterOnObj highlighter;
		
		GameObject go = Instantiate( highligtherPrefab ) as GameObject;
		highlighter = go.GetComponent<HighlighterOnObj>();
		
		GroundedAnchorToObj groundedAnchoring = new GroundedAnchorToObj();
		groundedAnchoring.Init(anchoredObj.transform, mGround.transform.position);
		
		highlighter.Init(groundedAnchoring);
		
		go = null;
		
		return highlighter;
	}
	
	private void DeInit() {
		
		if(mHighlighter != null)
			mHighlighter.DeInit();
		mHighlighter = null;
		mGround = null;
		mStadium = null;
	}
	
	#endregion
	
	#region Methodss
	
	private void OnTriggerEnter (Collider other) 
	{
	    // Requiring the highlighter to be idle stops repeated contacts from restarting a pulse
	    // that is still running.
	    if(mActiveState && other.gameObject.Equals(mGround) && mHighlighter!=null && !mHighlighter.isBlinking )
	        mHighlighter.Play(true);
	}
	
	private void OnCollisionEnter(Collision Target) 
	{
		if(mActiveState && Target.gameObject.Equals(mGround) && mHighlighter!=null && !mHighlighter.isBlinking )
			mHighlighter.Play(true);
	}

	#endregion

}
