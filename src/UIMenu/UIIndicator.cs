/*
 * An indicator that copies another transform's local position, scale and rotation, and shows or
 * hides its renderer while playing or stopping its animation.
 */
using UnityEngine;

namespace UIMenu {
	public class UIIndicator : MonoBehaviour {
		[SerializeField]
		private Animation anim;
		[SerializeField]
		private MeshRenderer renderer;
			
		void Awake() {
			enabled = false;
		}
		
		public void SetTransform(Transform t) {
			transform.localPosition = t.localPosition;
			transform.localScale = t.localScale;
			transform.localRotation = t.localRotation;
		}
		
		public void EnableIndicator() {
			renderer.enabled = true;
			anim.Play();
		}
		
		public void DisableIndicator() {
			anim.Stop();
			renderer.enabled = false;
		}
	}
}
