/*
 * A ScriptableObject collector for crowd audio: a background clip plus two child collectors stored
 * under the base class keys "pre-action" and "reaction". Init must run before Setup or the
 * properties, because it creates the key, hash and component lists and registers both keys.
 * Pre-action clips are chosen by comparing a fan relation value with fixed thresholds, while the
 * reaction getters index the reaction collector by the good, bad, mid-good and mid-bad keys.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AudioSet {
	public class CrowdClipsSetCollector : AudioClipsSetCollector {
		public AudioClip Background;
		private string preAct = "pre-action";
		private string react = "reaction";

		private string good     = "good";
		private string bad      = "bad";
		private string midgood  = "mid-good";
		private string midbad   = "mid-bad";

		/// <summary>
		/// Instances come from ScriptableObject.CreateInstance, as Unity requires for
		/// ScriptableObject types, not from new.
		/// </summary>
		public static CrowdClipsSetCollector Create(){
			return ScriptableObject.CreateInstance<CrowdClipsSetCollector>();
		}

		/* Inizializza le strutture interne */
		public void Init(){
			// Replaces all three base lists, so anything stored before is dropped.
			isLeafComponent = false;
			keyNames = new List<string>();
			keyHashes = new List<int>();
			components = new List<AudioClipsSetComponent>();
			AddKey(preAct);
			AddKey(react);
		}

		/* Inizializza la struttura e la riempie con eventuali clip già pronte */
		public void Setup(AudioClip nBg, AudioClipsSetCollector nPreAction, AudioClipsSetCollector nReactionSet){
			Background = nBg;
			ReplaceValue(preAct, nPreAction);
			ReplaceValue(react, nReactionSet);
		}

		public AudioClipsSetCollector PreAction {
			get {
				return (AudioClipsSetCollector)this[preAct];
			}
			set {
				ReplaceValue(preAct, value);
			}
		}

		public AudioClipsSetCollector Reaction {
			get {
				return (AudioClipsSetCollector)this[react];
			}
			set {
				ReplaceValue(react, value);
			}
		}

		public AudioClip[] GetPreActionClipSet(float nFanRelation){
			return GetPreActionClipSet (PreAction, nFanRelation);
		}

		public AudioClip[] GetPreActionClipSet(AudioClipsSetCollector nPreActColl, float nFanRelation){
			AudioClipsSetComponent comp = GetPreActionComponent (nPreActColl, nFanRelation);
			// A null component, for a fan relation in the middle band, gives a null array.
			return (comp != null) ? comp.Clips() : null;
		}

		public AudioClip GetPreActionClip(float nFanRelation){
			return GetPreActionClip (PreAction, nFanRelation);
		}

		public AudioClip GetPreActionClip(AudioClipsSetCollector nPreActColl, float nFanRelation){
			AudioClipsSetComponent comp = GetPreActionComponent (nPreActColl, nFanRelation);
			return (comp != null) ? comp.NextClip() : null;
		}

		private AudioClipsSetComponent GetPreActionComponent(AudioClipsSetCollector nPreActColl, float nFanRelation){
			const float BadRatio = 0.363f;
			const float GoodRatio = 0.636f;
			const float baseScore = 100;

			const float floor = 0f;
			float badScore  = (baseScore - floor) * BadRatio + floor;
			float midScore  = (baseScore - floor) * GoodRatio + floor;

			// Below 36.3 picks the bad set, above 63.6 the good set, and anything in between, both
			// limits included, returns null. Example: 20 gives bad, 50 gives null and 80 gives
			// good.
			return ( nFanRelation < badScore ? nPreActColl [bad] : (nFanRelation > midScore ? nPreActColl [good] : null ));
		}



		/* Reaction getters */
		public AudioClip[] CriticalFailureAllClips {
			// Unlike the pre-action getters, these apply no null check to the child they look up.
			get { return Reaction [bad].Clips (); }
		}
		public AudioClip CriticalFailureClip {
			get { return Reaction [bad].NextClip (); }
		}
		public AudioClip[] FailureAllClips {
			get { return Reaction [midbad].Clips(); }
		}
		public AudioClip FailureClip {
			get { return Reaction [midbad].NextClip(); }
		}
		public AudioClip[] SuccessAllClips {
			get { return Reaction [midgood].Clips(); }
		}
		public AudioClip SuccessClip {
			get { return Reaction [midgood].NextClip(); }
		}
		public AudioClip[] CriticalSuccessAllClips {
			get { return Reaction [good].Clips(); }
		}
		public AudioClip CriticalSuccessClip {
			get { return Reaction [good].NextClip(); }
		}

		public override void Clear(){
			// The background is cleared here before the base class clears the keyed children.
			Background = null;
			base.Clear();
		}
	}

}
