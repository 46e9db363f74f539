/*
 * Asset holding a plain array of tag strings, serialized through its public field.
 */
using UnityEngine;

public class TagsList : ScriptableObject {
	public string[] tags;
}
