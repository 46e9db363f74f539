/*
 * Loads the saved templates into the static GestureTemplates lists on Awake, then follows the
 * first touch in Update while the component is enabled. A Began touch arms the stroke. Each Moved
 * touch adds its screen point to pointArr and draws it through FreeHandDrawing. An Ended touch
 * passes the non-empty point list to GestureRecognizer and clears it. StartRecognize sets the
 * expected template before it turns polling on, and StopRecognize turns polling off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gesture : MonoBehaviour
{
	private enum MOUSE_STATE
	{
		UNKNOWN		= 0,
		UP			= 1,
		DOWN		= 2,
	}

	public	GameObject					gestureDrawing;
	private ArrayList					pointArr;
	[SerializeField]
	private GestureTemplateSaved		templatesSaved;
	[SerializeField]
	private bool						activateGesture;
	[SerializeField]
	private FreeHandDrawing				freehandDrawing;
	/// <summary>
	/// DOWN is set only by a Began touch while the state is UNKNOWN, and OnMove records points only
	/// in DOWN, so a stroke with no Began phase adds no points.
	/// </summary>
	private MOUSE_STATE					mouse_state							= MOUSE_STATE.UNKNOWN;

	/// <summary>
	/// Wraps the component's enabled flag, so turning this off also stops Update from polling
	/// touches.
	/// </summary>
	public bool GestureActive 
	{
		get 
		{
			return enabled;
		}
		set
		{
			enabled							= value;
		}
	}
	
	void Awake()
	{
		pointArr							= new ArrayList();

		List<GestureTemplateSaved.TemplateInfo> listToRecognize	= templatesSaved.GetAllTemplateGestures();

		for (int i = 0; i < listToRecognize.Count; ++i) 
		{
			GestureTemplates.Templates.Add(listToRecognize[i].GetTemplateSaved());
			
			GestureTemplateSaved.TemplateInfo.template_description tInfo = listToRecognize[i].TemplateDescription;
			GestureTemplates.TemplateInfo.Add(tInfo);
		}

		// Whether touches are polled right after loading depends on the serialized activateGesture
		// flag.
		enabled								= activateGesture;
	}
	
	void Start()
	{}

	void OnPressed()
	{
		if(mouse_state == MOUSE_STATE.UNKNOWN)
		{
			mouse_state						= MOUSE_STATE.DOWN;
		}
	}
	
	void OnMove()
	{
		if(mouse_state == MOUSE_STATE.DOWN)
		{
			Vector2 v2						= Vector2.zero;
			
			// Only the first touch is read, in screen pixels; Draw converts them to world space.
			v2.x							= Input.GetTouch(0).position.x;
			v2.y							= Input.GetTouch(0).position.y;
			
			pointArr.Add(v2);
			
			freehandDrawing.Draw(v2);
		}
	}
	
	void OnRelease()
	{
		mouse_state							= MOUSE_STATE.UP;
		mouse_state							= MOUSE_STATE.UNKNOWN;
		
		// A tap with no Moved phase leaves pointArr empty, so the recognizer is not started.
		if(pointArr.Count > 0)
		{	
			GestureRecognizer.startRecognizer(pointArr);
		}
		
		pointArr.Clear();

	}

	void Update()
	{
		if(GestureActive)
		{
			if(Input.touchCount > 0)
			{
				// Only Began, Moved and Ended on touches[0] are handled; other phases such as
				// Stationary or Canceled change nothing.
				if(Input.touches[0].phase == TouchPhase.Began)
				{
					OnPressed();	
				}
				else if(Input.touches[0].phase == TouchPhase.Moved)
				{
					OnMove();
				}
				else if(Input.touches[0].phase == TouchPhase.Ended)
				{
					OnRelease();
				}
			}
		}
	}
	
	private void DrawGesture(Vector3 touchPosition)
	{
		if(GestureActive)
		{
			if(mouse_state == MOUSE_STATE.DOWN)
			{
				// Uses the drawing's viewport depth as z for the touch, converts screen to
				// viewport coordinates, and writes the result straight into the drawing's
				// position.
				Vector3 drawingViewportPoint		= Camera.main.WorldToViewportPoint(gestureDrawing.transform.position);
				Vector3 touchScreenPoint		= Vector3.zero;
				
				touchScreenPoint.x			= touchPosition.x;
				touchScreenPoint.y			= touchPosition.y;
				touchScreenPoint.z			= drawingViewportPoint.z;
				
				Vector3 vw3		= Camera.main.ScreenToViewportPoint(touchScreenPoint);
				
				gestureDrawing.transform.position = vw3;
			}
		}
	}

	public GestureTemplateSaved.TemplateInfo.template_description GetTemplateInfoFromAnimGestureKey (string key)
	{
		// Reading index 0 first needs at least one stored description. If no AnimGestureKey
		// matches, the loop ends on the last entry, and that entry is returned.
		GestureTemplateSaved.TemplateInfo.template_description returnValue	= (GestureTemplateSaved.TemplateInfo.template_description)GestureTemplates.TemplateInfo[0];
		
		for (int i = 0 ; i < GestureTemplates.TemplateInfo.Count ; ++i) 
		{
			returnValue				= (GestureTemplateSaved.TemplateInfo.template_description)GestureTemplates.TemplateInfo[i];

			string animation		= returnValue.AnimGestureKey;
			if(animation == key)
			{
				break;
			}
		}

		return returnValue;
	}
	
	public void	StartRecognize(string key)
	{
		GestureTemplateSaved.TemplateInfo tempSaved = templatesSaved.TemplateToRecognize(key);
		GestureRecognizer.SetTemplateToRecognize(tempSaved);
		GestureActive					= true;
	}
	
	public void	StopRecognize()
	{
		GestureActive					= false;
	}

	void OnDestroy()
	{
		templatesSaved					= null;
		freehandDrawing					= null;
		pointArr						= null;
		gestureDrawing					= null;
	}
}
