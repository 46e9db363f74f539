using System.Collections.Generic;
using UnityEngine;

// FIND TOOLS: set of help functions to make find gameObjects and transforms faster.
public static class FindTools
{
	// Finds child transform at any level.
	public static Transform FindChildAtAnyLevel(Transform parent, string name)
	{
		// GetComponentsInChildren includes parent itself and skips inactive objects. It returns
		// the first name match in hierarchy order.
		Transform[] componentsInChildren = parent.GetComponentsInChildren<Transform>();
		
		foreach (Transform trans in componentsInChildren) {
			if (trans.name == name) return trans;
		}
		return null;
	}
	
	// Finds child gameObject at any level.
	public static Transform FindChildAtAnyLevel(GameObject parent, string name)
	{
		return FindChildAtAnyLevel(parent.transform,name);
	}

	// Finds child transform at any level but also if the object is not active
	public static Transform FindChildAtAnyLevelEvenIfInactive(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform iterChild = parent.GetChild(i);
			if (iterChild.name == name)
				return iterChild;
			
			iterChild = FindChildAtAnyLevelEvenIfInactive(iterChild, name);
			
			if (iterChild != null)
				return iterChild;
		}
		return null;
	}
	
	// Finds child gameObject at any level but also if the object is not active
	public static Transform FindChildAtAnyLevelEvenIfInactive(GameObject parent, string name)
	{
		return FindChildAtAnyLevelEvenIfInactive(parent.transform,name);
	}
	
	// Helper that fetches a component from the immediate children, also inactive ones
	public static T GetComponentInChildrenEvenIfInactive<T>(Transform parent) where T : Component
	{
		T toReturn = null;
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform iterChild = parent.GetChild(i);
			var comp = iterChild.GetComponent<T>();
			if (comp != null)
				toReturn = comp;
		}
		return toReturn;
	}

	// Helper that fetches multiple components from inactive gameobjects in children
	public static List<T> GetComponentsInChildrenEvenIfInactive<T>(Transform parent) where T : Component
	{
		List<T> toReturn = new List<T>();
		
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform iterChild = parent.GetChild(i);
			T[] comps = iterChild.GetComponents<T>();
			if (comps != null && comps.Length > 0)
			{
				toReturn.AddRange(comps);
			}
		}

		T[] ownComps = parent.GetComponents<T>();
		if (ownComps != null && ownComps.Length > 0)
		{
			toReturn.AddRange(ownComps);
		}
		
		return toReturn;
	}

	// Iternal aux function for FindChildrenComponent
	private static void internalFindChildrenComponent<T>(Transform parent, List<T> children) where T :Component
	{
		for ( int i = 0; i < parent.childCount; i++ )
		{
			
			Transform itemTrans = parent.GetChild( i );
			T comp = itemTrans.GetComponent<T>();
			
			if ( comp != null ) {
				children.Add( comp );
				continue;
			}
			
			internalFindChildrenComponent<T>(itemTrans, children);
		}

	}
	
	// Find all childs with comp T, also if they are encapsulate, so, they aren't
	// direct childs of parent.
	public static List<T> FindChildrenComponent<T>(Transform parent) where T :Component
	{
		List<T> children = new List<T>();
	
		
		internalFindChildrenComponent<T>( parent,  children );
		
		
		return children;
	}
	
	// Find all childs with comp T, also if they are encapsulate, so, they aren't
	// direct childs of parent.
	public static List<T> FindChildrenComponent<T>(GameObject parent) where T :Component
	{
		return FindChildrenComponent<T>(parent.transform);


	}
	
	// Finds child transform at any level but not the same.
	public static Transform FindChildAtAnyLevelNoSelf(Transform parent, string name)
	{
		Transform[] componentsInChildren = parent.GetComponentsInChildren<Transform>();
		
		foreach (Transform trans in componentsInChildren) {
			if (trans.name == name) 
			{
				if (trans == parent)
					continue;

				return trans;
			}
		}
		return null;
	}
	
	// Finds child gameObject at any level not itself.
	public static Transform FindChildAtAnyLevelNoSelf(GameObject parent, string name)
	{
		return FindChildAtAnyLevelNoSelf(parent.transform,name);
	}
	
	// Find the transform that is an inmediate child of parent with the specified name.
	public static Transform FindImmediateChild(Transform parent, string name)
	{
		// Enumerating a Transform yields only its direct children.
		foreach (Transform trans in parent) {
			if (trans.name == name) return trans;
		}
		return null;
	}
	
	// Find the gameObject that is an immediate child of parent with the specified name.
	public static Transform FindImmediateChild(GameObject parent, string name)
	{
		return FindImmediateChild(parent.transform,name);
	}
	
	// Find a child transform at any level, with the specified tag.
	public static Transform FindChildByTagAtAnyLevel(Transform parent, string tag)
	{
		Transform[] componentsInChildren = parent.GetComponentsInChildren<Transform>();
		
		foreach (Transform trans in componentsInChildren) {
			if (trans.tag == tag) return trans;
		}
		return null;
	}
	
	// Find childs transform at any level, with the specified tag.
	public static List<Transform> FindChildrenByTagAtAnyLevel(Transform parent, string tag)
	{
		Transform[] transformChilds = parent.GetComponentsInChildren<Transform>();
		
		List<Transform> transforms = new List<Transform>();
        for (int i = 0; i < transformChilds.Length; i++) {
            Transform trans = transformChilds[i];
	    if (trans.tag == tag) {
		    transforms.Add(trans);
	    }
        }	
		return transforms;
	}	
	
	// get the bounds of an object and its children
	public static Bounds GetBounds(GameObject obj)
	{
		Bounds bounds = GetRenderBounds(obj);
		if ( bounds.extents.x == 0 )
		{
			bounds = new Bounds(obj.transform.position, Vector3.zero);
			foreach ( Transform child in obj.transform )
			{
				var childRenderer = child.GetComponent<Renderer>();
				if ( childRenderer != null )
					bounds.Encapsulate( childRenderer.bounds );
				else
					bounds.Encapsulate( GetBounds(child.gameObject));
			}
		}
		return bounds;	
	}
	 
	// get the render bounds of an object 
	public static Bounds GetRenderBounds(GameObject obj)
	{
		Renderer renderer = obj.GetComponent<Renderer>();
		if ( renderer != null)
			return renderer.bounds;
		
		// A zero-size box at the origin means no renderer was found.
		return new Bounds(Vector3.zero, Vector3.zero);
	}
	
	// Recursive search of a specific component in the root and the children ones 
	// The obtained components will be appended in outList
	public static void RecursiveSearch<TComponent>(Transform root, ref List<TComponent> outList) where TComponent : Component
	{
		TComponent comp = root.GetComponent<TComponent>();
		if (comp != null)
		{
			outList.Add(comp);
		}
		 
		foreach (Transform child in root)
		{
			if (child.childCount > 0)
			{
				RecursiveSearch<TComponent>(child, ref outList);  
			}
			else
			{
				TComponent other_Comp = child.GetComponent<TComponent>();
				if (other_Comp != null)
					outList.Add(other_Comp);
			}
		}
	}
}
