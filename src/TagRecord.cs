/*
 * Serializable pair holding a placeholder tag and its replacement text.
 */
using System;

[Serializable]
public class TagRecord {
	public string tag;
	public string text;
}
