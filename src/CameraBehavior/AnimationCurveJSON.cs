using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Animation curve keys in the camera configuration: a list of keys, each an object with time,
/// value, inTangent and outTangent.
/// </summary>
public static class AnimationCurveJSON {

	public static Keyframe[] curveFromLoad(List<object> keys) {
		Keyframe[] frames = new Keyframe[keys.Count];
		for (int i = 0; i < keys.Count; i++) {
			Dictionary<string, object> key = (Dictionary<string, object>)keys[i];
			frames[i] = new Keyframe(System.Convert.ToSingle(key["time"]), System.Convert.ToSingle(key["value"]), System.Convert.ToSingle(key["inTangent"]), System.Convert.ToSingle(key["outTangent"]));
		}
		return frames;
	}

	public static List<object> curveForSave(Keyframe[] frames) {
		List<object> keys = new List<object>(frames.Length);
		for (int i = 0; i < frames.Length; i++) {
			Dictionary<string, object> key = new Dictionary<string, object>();
			key.Add("time", frames[i].time);
			key.Add("value", frames[i].value);
			key.Add("inTangent", frames[i].inTangent);
			key.Add("outTangent", frames[i].outTangent);
			keys.Add(key);
		}
		return keys;
	}
}
