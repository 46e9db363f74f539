/*
 * A ScriptableObject collector that groups stadium audio under four keys (crowd, ground-dependent
 * ball events, ground-dependent player events and ground collisions) plus a serialized ground
 * material name. Init must be called first to create the base lists and register the keys. Setup
 * then fills three of the keys and the material name, and ground collisions is set only through
 * its property.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AudioSet {
	public class StadiumCollector : AudioClipsSetCollector {
		private string crowd        = "crowd";
		private string ballGroundEvents = "ballEvents_groundDependent";
		private string playerGroundEvents  = "playerEvents_groundDependent";
		private string groundCollisions = "groundCollisions";
		/// <summary>
		/// Serialized so the name is saved with the asset even though the field is private.
		/// </summary>
		[SerializeField]
		private string groundMaterialName = string.Empty;

		public static StadiumCollector Create(){
			return ScriptableObject.CreateInstance<StadiumCollector>();
		}

		public void Init(){
			isLeafComponent = false;
			keyNames = new List<string>();
			keyHashes = new List<int>();
			components = new List<AudioClipsSetComponent>();
			AddKey(crowd);
			AddKey(ballGroundEvents);
			AddKey(playerGroundEvents);
			AddKey(groundCollisions);
		}

		public void Setup(CrowdClipsSetCollector nCrowd, string nGroundMaterialName, AudioClipsSetCollector nBallEvents, AudioClipsSetCollector nPlayerEvents){
			ReplaceValue (crowd, nCrowd);
			groundMaterialName = nGroundMaterialName;
			ReplaceValue (ballGroundEvents, nBallEvents);
			ReplaceValue (playerGroundEvents, nPlayerEvents);
		}

		public CrowdClipsSetCollector Crowd {
			get {
				// The stored child is cast; an object of another type stored under this key makes
				// the cast throw.
				return (CrowdClipsSetCollector)this[crowd];
			}
			set {
				ReplaceValue (crowd, value);
			}
		}

		public AudioClipsSetCollector BallGroundEvents {
			get {
				return (AudioClipsSetCollector)this[ballGroundEvents];
			}
			set {
				ReplaceValue (ballGroundEvents, value);
			}
		}

		public AudioClipsSetCollector PlayerGroundEvents {
			get {
				return (AudioClipsSetCollector)this[playerGroundEvents];
			}
			set {
				ReplaceValue (playerGroundEvents, value);
			}
		}

		public AudioClipsSetCollector GroundCollisions {
			get {
				return (AudioClipsSetCollector)this[groundCollisions];
			}
			set {
				ReplaceValue (groundCollisions, value);
			}
		}

		public string GroundMaterial {
			get {
				return groundMaterialName;
			}
			set {
				groundMaterialName = value;
			}
		}

	}

}
