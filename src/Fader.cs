using UnityEngine;
using System;

/// <summary>
/// Full-screen fade run by one static instance. The last Fader to run Start becomes currentFader,
/// and every static call acts on it. Calls made before any Start do nothing.
/// </summary>
public class Fader : MonoBehaviour 
{
    public enum FadingState{				
		NONE,
		FADEIN,
		FADEOUT
	}
	 
	private static Color defaultFadingColor = Color.black;
	private static float defaultFadingTime = 1.0f;

	 
	private static Fader currentFader = null;
	 
	/// <summary>
	/// Curva del fundido.
	/// </summary>
	protected static AnimationCurve fadingCurve = AnimationCurve.EaseInOut(0.0f,0.0f,1.0f,1.0f);
	
	/// <summary>
	/// Runs once when the current fade ends. A new Fade call replaces it, so a pending callback is
	/// dropped and never runs.
	/// </summary>
	protected Action	onFadeEnded;
	/// <summary>
	/// This is a rate, not a duration: each second adds fadeTime to currentFadeTime. A value of 2.0
	/// finishes in about half a second, and 0 never finishes.
	/// </summary>
	protected float fadeTime;
	 
	protected Color _fadeColor=Color.black;	
	protected FadingState faderState;
	/// <summary>
	/// Position on the curve, from 0 (clear) to 1 (full colour). FADEIN moves it up and FADEOUT
	/// moves it down. It is kept between fades, so a reversed fade starts where the last one
	/// stopped.
	/// </summary>
	private float currentFadeTime;
	
	private Transform plane = null;
	
	private Color resultFadeColor;
	
	/// <summary>
	/// Obtiene el estado del fader actual.
	/// </summary>
	/// <returns>
	/// Estado actual del fader.
	/// Los valores posibles son: NONE, FADEIN, FADEOUT
	/// </returns>
	public static FadingState GetFadingState()
	{
		if (currentFader != null)
		{
			return currentFader.faderState;
		}
		return FadingState.NONE;
	}

	public static void SetDefaultFadingColor(Color color)
	{
		defaultFadingColor = color;
	}

	public static void SetDefaultFadingTime(float time )
	{
		defaultFadingTime = time;
	}

	/// <summary>
	/// Establece la curva utilizada para el fundido.
	/// </summary>
	/// <param name='curve'>
	/// Curva del fundido.
	/// </param>
	public static void SetFadingCurve(AnimationCurve curve)
	{
		fadingCurve = curve;
	}
	
	protected static void Fade(Color fadeColor, float inTime, FadingState fadeState, Action onFadeEndedAction)
	{
		if (currentFader != null)
		{
			currentFader._fadeColor		= fadeColor;
			currentFader.fadeTime		= inTime;
			currentFader.onFadeEnded	= onFadeEndedAction;
			currentFader.faderState		= fadeState;
			// Turns Update back on; Start and FadeEnded switch it off while idle.
			currentFader.enabled		= true;
			// Para evitar problemas, si el tiempo de fundido está en una posición donde no se pueda realizar en sentido contrario, se moverá a una posición adecuada
			if( currentFader.faderState == FadingState.FADEIN && currentFader.currentFadeTime >= 1.0f)
				currentFader.currentFadeTime = 0.0f;
			if( currentFader.faderState == FadingState.FADEOUT && currentFader.currentFadeTime <= 0.0f)
				currentFader.currentFadeTime = 1.0f;
		}
	}
	
	public static void FadeIn(Color fadeColor, float inTime, Action onFadeEndedAction)
	{
		Fade(fadeColor,inTime,FadingState.FADEIN, onFadeEndedAction);
	}
	
	public static void FadeOut(Color fadeColor, float inTime, Action onFadeEndedAction)
	{
		Fade(fadeColor,inTime,FadingState.FADEOUT, onFadeEndedAction);
	}

	public static void FadeIn(Color fadeColor, float inTime)
	{
		FadeIn(fadeColor,inTime, null);
	}
	
	public static void FadeOut(Color fadeColor, float inTime)
	{
		FadeOut(fadeColor,inTime, null);
	}

	public static void FadeIn(Color fadeColor)
	{
		FadeIn(fadeColor,defaultFadingTime, null);
	}
	
	public static void FadeOut(Color fadeColor)
	{
		FadeOut(fadeColor,defaultFadingTime, null);
	}
	
	public static void FadeIn(float inTime)
	{
		FadeIn(defaultFadingColor, inTime, null);
	}
	
	public static void FadeOut(float inTime)
	{
		FadeOut(defaultFadingColor,inTime, null);
	}
	
	public static void FadeIn()
	{
		FadeIn(defaultFadingColor,defaultFadingTime, null);
	}
	
	public static void FadeOut()
	{
		FadeOut(defaultFadingColor,defaultFadingTime, null);
	}
	
	public static void FadeIn(Action onFadeEndedAction)
	{
		Fade(defaultFadingColor,defaultFadingTime,FadingState.FADEIN,onFadeEndedAction);
	}
	
	public static void FadeOut(Action onFadeEndedAction)
	{
		Fade(defaultFadingColor,defaultFadingTime,FadingState.FADEOUT,onFadeEndedAction);
	}

	
	void Start()
	{
		currentFader		= this;
		plane				= transform.GetChild(0); //hack: suponemos que es el primer child...
		// Keeps the fader across scene loads so currentFader stays valid.
		DontDestroyOnLoad(this);		
		faderState			= FadingState.NONE;
		currentFader.faderState		= FadingState.NONE;
		fadeTime			= 1.0f;
		// Stays idle until a Fade call enables it, and the plane keeps its last colour.
		enabled				= false;
	}
	
	void FadeEnded()
	{
		// The state is already NONE when the callback runs, so GetFadingState reports NONE inside
		// it.
		faderState = FadingState.NONE;		
		Action endedAction = onFadeEnded;
		onFadeEnded = null;
		enabled = false;
		if (endedAction!=null)
		{
			endedAction();
		}
	}
	
	void Update() {

		if( faderState == FadingState.FADEIN )	{		
			
				if( currentFadeTime < 1.0f ) 	{		
					currentFadeTime += Time.smoothDeltaTime * fadeTime;
																				
					// Comprobamos que no haya llegado al final
					if( currentFadeTime >= 1.0f )
						FadeEnded();
				}
				
		}
		else
		{		
		  	if( faderState == FadingState.FADEOUT ) {  	
		    	if( currentFadeTime > 0.0f )    {    	
		      		currentFadeTime -= Time.smoothDeltaTime * fadeTime;
			  		
			  		// Comprobamos que no haya llegado al final
					if( currentFadeTime <= 0.0f )
						FadeEnded();
		    	}
			}	  	
		}

		// Also runs on the frame the fade ends, because disabling only stops later Updates. The
		// step may overshoot, so the curve can be read slightly past 0 or 1.
		resultFadeColor	= _fadeColor;
		resultFadeColor.a	= fadingCurve.Evaluate( currentFadeTime );

		plane.renderer.material.SetColor("_Color",resultFadeColor );
					
	}
	
}
