/*
 * Makes a set of renderers pulse. Each frame while enabled, it advances through precomputed
 * tables: it sets every renderer's color from a gradient and its alpha from a ramp, and grows this
 * object's scale by the same ramp. Awake builds the tables and disables the component, so nothing
 * runs until Play or SetRenderersEnabled(true). A one-shot play turns itself off when the alpha
 * table wraps.
 */
using UnityEngine;

public class Highlighter : MonoBehaviour {

	/// <summary>
	/// The tables hold one entry per frame at this assumed rate, so the real pulse length changes
	/// with the actual frame rate.
	/// </summary>
	protected const int FRAME_PER_SEC = 60;
	protected readonly Vector3 maxGrowth = new Vector3(3f, 3f, 3f);

	[SerializeField]
	protected Gradient gradientColor;
	
	[SerializeField]
	protected Renderer[] highlightRenderers;
	
	protected Vector3 originalScale;
	
	protected float[] mColorSteps;
	protected float[] mAlphaScaleSteps;

	protected int mCurrColStep;
	protected int mCurrAlphaScaleIdx;
	
	protected float mColorInterval = 0.8f;
	protected float mAlphaInterval = 0.5f;

	protected bool mOneShot = false;
	
	#region Propriety
	
	public Gradient Gradient {
		
		get {
			
			return gradientColor;
		}
		
		set {
			
			gradientColor = value;
		}
	}
	
	public float ColorTimeInterval {
		
		get {
			
			return mColorInterval;
		}
		
		set {
			
			mColorInterval = value;
		}
	}
	
	public float AlphaTimeInterval {
		
		get {
			
			return mAlphaInterval;
		}
		
		set {
			
			mAlphaInterval = value;
		}
	}
	
	public bool isBlinking {
		
		get {
			
			return this.enabled;
		}
	}
	
	public bool hasToUpdateRenderers {
	
		get {
			
			return enabled && highlightRenderers.Length > 0;
		}
	}
	
	#endregion
	
	#region Monobehaviours
	
	//Awake is always called before any Start functions
	protected void Awake() {
		
		originalScale = transform.localScale;
		
		InitStepsBlinking();
		
		enabled = false;
	}
	
	protected void Update() {
		
		if(hasToUpdateRenderers)
			UpdateRenderers();
	}

	#endregion
	
	#region Private methods
	
	protected void UpdateRenderers() {
		
		if(gradientColor!=null)
			UpdateColor();
		
		SetAlpha(mAlphaScaleSteps[mCurrAlphaScaleIdx]);
		
		// A step value of 0.5 adds 1.5 on each axis, since maxGrowth is 3.
		transform.localScale =  originalScale + mAlphaScaleSteps[mCurrAlphaScaleIdx]*maxGrowth;
		
		mCurrAlphaScaleIdx++;
		if(mCurrAlphaScaleIdx >= mAlphaScaleSteps.Length) {
			// SetRenderersEnabled(false) calls Reset, which also sets the index to 0 and clears
			// the one-shot flag.
			if(mOneShot)
				SetRenderersEnabled(false);
			mCurrAlphaScaleIdx = 0;
		}
	}
	
	private void UpdateColor() {
		
		for (int i = 0; i < highlightRenderers.Length; i++) {
			
			if(mCurrColStep >= mColorSteps.Length)
				mCurrColStep = 0;
			
			highlightRenderers[i].material.color = gradientColor.Evaluate(mColorSteps[mCurrColStep]);
		}
		
		mCurrColStep++;
	}
	
	protected void Reset() {
		
		mCurrColStep = 0;
		mCurrAlphaScaleIdx = 0;
		mOneShot = false;
		
		SetAlpha(mAlphaScaleSteps[mCurrAlphaScaleIdx]);
		transform.localScale =  originalScale + mAlphaScaleSteps[mCurrAlphaScaleIdx]*maxGrowth;
		
		for (int i = 0; i < highlightRenderers.Length; i++) {
			highlightRenderers[i].material.color = gradientColor.Evaluate(mColorSteps[mCurrColStep]);
		}
	}
	
	protected void OnDestroy() {
		
		for (int i = 0; i < highlightRenderers.Length; i++) {
			highlightRenderers[i] = null;
		}
		highlightRenderers = null;
		mColorSteps = null;
		mAlphaScaleSteps = null;
		gradientColor = null;
	}
	
	#endregion
	
	#region Public methods
	
	/// <summary>
	/// The tables are built only here, so setting the interval properties afterwards leaves them
	/// unchanged. With the defaults this gives 48 color steps and 30 alpha steps. Every sample time
	/// is below its interval, so each table is a rising ramp from 0 to just under 1, for example
	/// 29/30 for the last alpha step.
	/// </summary>
	protected void InitStepsBlinking() {
		
		int numStepsC = Mathf.FloorToInt(mColorInterval * FRAME_PER_SEC);
		int numStepsA = Mathf.FloorToInt(mAlphaInterval * FRAME_PER_SEC);
		mColorSteps = new float[numStepsC];
		mAlphaScaleSteps = new float[numStepsA];
		
		float deltaTime = 1f / FRAME_PER_SEC;
		float currTime = 0;
		for (int i = 0; i < mColorSteps.Length; i++) {
			mColorSteps[i] = CalculateDelta(mColorInterval, currTime);
			currTime += deltaTime;
		}
		
		currTime = 0;
		for (int i = 0; i < mAlphaScaleSteps.Length; i++) {
			mAlphaScaleSteps[i] = CalculateDelta(mAlphaInterval, currTime);
			currTime += deltaTime;
		}
		
		mCurrColStep=0;
		mCurrAlphaScaleIdx = 0;
	}
	
	//play and stop methods implements animation on children
	public void Play(bool nOneShot = false) {
		
		SetRenderersEnabled(true, nOneShot);
	}
	
	public void Stop() {
		
		SetRenderersEnabled(false);
	}
	
	public void SetRenderersEnabled(bool nEnabled, bool nOneShot = false) {
		
		enabled = nEnabled;
		
		for (int i = 0; i < highlightRenderers.Length; i++) {
			highlightRenderers[i].enabled = nEnabled;
		}
		
		// Reset clears mOneShot, so the requested flag must be stored after it.
		Reset();
		mOneShot = nOneShot;
	}
	
	public void SetAlpha(float nAlpha) {
		
		for (int i = 0; i < highlightRenderers.Length; i++) {
			Color newCol = highlightRenderers[i].material.color;
			newCol.a = nAlpha;
			highlightRenderers[i].material.color = newCol;
		}
	}
	
	#endregion

	#region Static methods

	//TelraNor
	public static float CalculateDelta(float nTimeInterval, float nCurrTime) {
		
		// Produces a triangle wave: even periods rise as t and odd periods fall as 1 - t. With
		// interval 0.5, time 0.6 gives period 1 and t 0.2, so the result is 0.8.
		int axis = Mathf.FloorToInt(nCurrTime / nTimeInterval); 
		
		float t = Mathf.Clamp01((nCurrTime % nTimeInterval) / nTimeInterval); 
		float delta = axis%2 * (1 - t) + t * (1 - axis%2); //t or (1-t)
		
		return delta;
	}
	
	#endregion
}
