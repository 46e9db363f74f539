/*
 * A fixed-size clip set holding single, double and triple whistle clips at the indices given by
 * clipNum, whose COUNT value sizes the base array. The constructor sizes the array,
 * Init(AudioClipsSet) copies slots 0 to 2 from another set, and DeInit sets them back to null.
 */
using UnityEngine;

namespace AudioSet {
	public class WhistleClipsSet : AudioClipsStaticSet {
		public enum clipNum { singleW, doubleW, tripleW, COUNT };

		/* Init and DeInit */
		public WhistleClipsSet() {
			Init ((int)clipNum.COUNT);
		}

		/// <summary>
		/// Instances come from CreateInstance, which also runs the constructor that sizes the
		/// array.
		/// </summary>
		public static WhistleClipsSet Create(){
			return ScriptableObject.CreateInstance<WhistleClipsSet>();
		}

		private void Init(int size){
			base.Init(size);
		}

		public void Init(AudioClipsSet nSet){
			SingleWhistle = nSet [(int)clipNum.singleW];
			DoubleWhistle = nSet [(int)clipNum.doubleW];
			TripleWhistle = nSet [(int)clipNum.tripleW];
		}
		public void DeInit(){
			SingleWhistle = null;
			DoubleWhistle = null;
			TripleWhistle = null;
		}

		/* Single Whistle */
		public AudioClip SingleWhistle {
			get { return clips [(int)clipNum.singleW]; }
			set { clips [(int)clipNum.singleW] = value; }
		}

		/* Double Whistle */
		public AudioClip DoubleWhistle {
			get { return clips [(int)clipNum.doubleW]; }
			set { clips [(int)clipNum.doubleW] = value; }
		}

		/* Triple Whistle */
		public AudioClip TripleWhistle {
			get { return clips [(int)clipNum.tripleW]; }
			set { clips [(int)clipNum.tripleW] = value; }
		}

	}

}
