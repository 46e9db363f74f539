/*
 * Serializable data for objects moving on a gameboard: each component holds a target name, two
 * points, a duration and a visibility flag, and a composite groups them in one list that Unity
 * fills from the inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

[Serializable]
public class GameboardBehaviourInfoCompoment{
	public string tagertName;
	public Vector3 PointA;
	public Vector3 PointB;
	public float duration;
	public bool isVisible = true;
}

[Serializable]
public class GameboardBehaviourInfoComposite{
    #region fields
	[SerializeField]
	private List<GameboardBehaviourInfoCompoment> components;
    #endregion

    #region properties
	/// <summary>
	/// Returns the list itself rather than a copy, so changes made by callers change this
	/// composite.
	/// </summary>
	public List<GameboardBehaviourInfoCompoment> Components
	{
		get
		{
			return components;
		}
	}
    #endregion

    #region methods
	public void AddComponent(GameboardBehaviourInfoCompoment component)
	{
		components.Add(component);
	}

	public void RemoveComponent(GameboardBehaviourInfoCompoment component)
	{
		components.Remove(component);
	}
    #endregion
}//class GameboardBehaviourInfoComposite
