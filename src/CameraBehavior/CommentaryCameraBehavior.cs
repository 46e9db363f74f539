/*
 * Plays camera animation clips at random for commentary shots. Activation reads the Animation
 * component on the camera, collects the names of all its clips, starts one at random and enables
 * the behavior. UpdateImplementation starts another random clip whenever none is playing, and
 * deactivation stops the animation and drops the cached state.
 */
namespace CameraBehavior {
	using UnityEngine;
	using System.Collections.Generic;
	using System;
		
	[Serializable]
	public class CommentaryCameraBehavior : FreeCameraBehavior {

		Animation cameraAnim;

		List<string> names;

		System.Random random;

		public static CommentaryCameraBehavior Create(){
			return ScriptableObject.CreateInstance<CommentaryCameraBehavior>();
		}

		protected override void FixedUpdateImplementation() {
			
		}
			
		/// <summary>
		/// Enumerating an Animation yields one AnimationState per clip, so the list holds every
		/// clip name.
		/// </summary>
		private List<string> GetAnimationNames(Animation anim){
			List<string> toReturn = new List<string>();
			foreach (AnimationState state in anim) {
				toReturn.Add(state.name);
			}
			return toReturn;
		}

		protected override void OnActivatedImpl() {
			cameraUsed.fieldOfView = fieldOfView;
			cameraUsed.nearClipPlane = nearClipPlane;
			cameraUsed.farClipPlane = farClipPlane;

            cameraAnim = cameraUsed.GetComponent<Animation>();
			
			names = GetAnimationNames(cameraAnim);
			
			random = new System.Random();
			
			// The upper bound of Random.Next is exclusive, so every index can be picked; with no
			// clips it returns 0, and names[0] throws ArgumentOutOfRangeException.
			cameraAnim.Play(names[random.Next(0,names.Count)]);
            cameraAnim.enabled = true;
			
			// The finish callback and the enabling happen only when a handler is attached.
			if(OnBehaviorFinish != null)
			{
				OnBehaviorFinishCkb();
				enabled = true;
			}
		}

		protected override void OnDisactivatedImpl() {
			if(cameraAnim != null){
				cameraAnim.Stop();
				cameraAnim.enabled = false;
			}
			cameraAnim = null;
			names = null;
			random = null;
		}

		protected override void UpdateImplementation() {
			// Checking isPlaying each frame chains clips back to back, each chosen independently,
			// so the same clip can repeat.
			if (!cameraAnim.isPlaying) {
				cameraAnim.Play(names[random.Next(0,names.Count)]);
			}
		}
	
		public override void SetTargets(object iTarList) {
			
		}

		public override void DataFromLoad(Dictionary<string, object> obj) {
			base.DataFromLoad(obj);
			SetParam( obj["param"] as Dictionary<string, object> );
		}

		void SetParam(Dictionary<string, object> param) {
			
		}

		public override Dictionary<string, object> ObjectForSave() {
			Dictionary<string, object> obj = base.ObjectForSave();
			obj["id"] = "CommentaryCameraBehavior";
			return obj;
		}

		public override void SetParamFromEditor()
		{
		
		}
		
		public override void Reset()
		{
			base.Reset();
			
		}

		public override void Destroy() {
			base.Destroy();
		}
		
	}
}
