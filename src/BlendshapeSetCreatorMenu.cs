/*
 * Holds a map from names to vertex lists, created empty when the component starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlendshapeSetCreatorMenu : MonoBehaviour
{
	public Dictionary<string,List<Vector3>> vertices;

	void Start ()
	{
		vertices = new Dictionary<string, List<Vector3>> ();


	}
		
	void Update ()
	{
	
	}
}
