/*
 * An asset holding an array of AnimationData records, searched by clip name.
 */
using UnityEngine;

[System.Serializable]
public class AnimationDataLibrary : ScriptableObject
{
	[SerializeField]
	public AnimationData[] animationData;
}
