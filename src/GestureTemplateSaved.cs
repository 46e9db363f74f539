/*
 * Stores gesture templates as a ScriptableObject asset: each entry keeps a list of 2D points, a
 * description struct holding a title, animation key and icon name, and a match threshold. Points
 * arrive as an untyped ArrayList in AddTemplateGesture and are copied into a typed list. They can
 * be copied back out through GetTemplateSaved. Lookups by animation key scan the list in order and
 * stop at the first match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GestureTemplateSaved : ScriptableObject
{
    [System.Serializable]
	public class TemplateInfo
	{
		#region PRIVATE_MEMBERS
		
		[SerializeField]
		private List<Vector2> templatePointsSaved;
		
		[SerializeField]
		private template_description templateDescription;
		
		[SerializeField]
		private float gestureSuccessThreshold = 0.9F;
		
		#endregion	
		
		#region PUBLIC_METHODS
		
		public TemplateInfo (List<Vector2> templateToSave, string templateTitle)
		{
			templatePointsSaved = templateToSave;
			
			// template_description is a struct field, so this writes directly into the stored
			// value; the animation key and icon name stay null until TemplateDescription is
			// reassigned.
			templateDescription.Description = templateTitle;
		}
		
		#endregion
		
		#region GETTER_SETTER
		
		public List<Vector2> TemplateSaved {
			get {
				return 	templatePointsSaved;
			}
		}
		
		/// <summary>
		/// Returns a new ArrayList with each point boxed as a Vector2, so changes to the returned
		/// list do not touch the stored one.
		/// </summary>
		public ArrayList GetTemplateSaved ()
		{
			ArrayList temps = new ArrayList();
			for (int i = 0; i < templatePointsSaved.Count; i++) {
				Vector2 dataPoint = templatePointsSaved[i];
				temps.Add(dataPoint);
			}
			return temps;
		}
		
		[System.Serializable]
		public struct template_description
		{
		
			[SerializeField]
			private string description;
			
			[SerializeField]
			private string animGestureKey;
			
			[SerializeField]
			private string iconName;
			
			public string Description {
				get {
					return description;
				}
				set {
					description = value;
				}
			}
			
			public string AnimGestureKey {
				get {
					return animGestureKey;
				}
				set {
					animGestureKey = value;
				}
			}
			
			public string IconName {
				get {
					return iconName;
				}
				set {
					iconName = value;
				}
			}
			
		}
		
		
		
		public template_description TemplateDescription {
			get {
				return templateDescription;
			}
			set {
				templateDescription = value;
			}
		}
		
		public float GestureSuccessThreshold {
			get {
				return gestureSuccessThreshold;
			}
			set {
				gestureSuccessThreshold = value;
			}
		}
		
		#endregion
			
	}
	
	
	
	[SerializeField]
	private List<TemplateInfo> templateGestures;

	public GestureTemplateSaved ()
	{
		
	}
	
	public static GestureTemplateSaved Create ()
	{
		return CreateInstance<GestureTemplateSaved>();
	}
	
	/// <summary>
	/// Each element must unbox to Vector2; any other type throws InvalidCastException during the
	/// copy, before anything is added to templateGestures.
	/// </summary>
	public void AddTemplateGesture (ArrayList templateToSave, string templateDescription)
	{
		List<Vector2> templateSaved = new List<Vector2>();
		for(int i = 0; i < templateToSave.Count; i++){
			Vector2 dataPointV = (Vector2)templateToSave[i];
			templateSaved.Add(dataPointV);
		}
		TemplateInfo templInfo = new TemplateInfo (templateSaved, templateDescription);
		templateGestures.Add (templInfo);
	}
	
	/// <summary>
	/// Throws ArgumentOutOfRangeException when no templates are stored, because the index becomes
	/// -1.
	/// </summary>
	public TemplateInfo GetLastTemplateGestureInfo ()
	{
		return templateGestures [templateGestures.Count - 1];
	}
	
	public List<TemplateInfo> GetAllTemplateGestures() {
		return  templateGestures;
	}
	
	/// <summary>
	/// Each visited template's threshold overwrites the result. It returns the matching template's
	/// value, the last template's value when no key matches, and 0.8 only when the list is empty.
	/// </summary>
	public float GestureSuccessThreshold (string key)
	{
		float success_r = 0.8F;
		
		for(int i= 0; i< templateGestures.Count;i++){
			TemplateInfo info = templateGestures[i];
			success_r = info.GestureSuccessThreshold;
			if(info.TemplateDescription.AnimGestureKey == key){
				break;
			}
		}
		
		
		return success_r;
	}
	
	/// <summary>
	/// Uses the same scan as GestureSuccessThreshold: returns the first template whose
	/// AnimGestureKey equals key, otherwise the last template, or null for an empty list.
	/// </summary>
	public TemplateInfo TemplateToRecognize (string key)
	{
		TemplateInfo template_r = null;
		
		for(int i= 0; i< templateGestures.Count;i++){
			TemplateInfo info = templateGestures[i];
			template_r = info;
			if(info.TemplateDescription.AnimGestureKey == key){
				break;
			}
		}
		
		return template_r;
	}
}
