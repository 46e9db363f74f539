/*
 * Extension helpers for lists: duplicate-aware adds, set-like intersection and subtraction built
 * on Contains, an in-place shuffle, min and max lookups, and strided slicing. The methods that
 * return a List build a new one, and only AddIfNew, AddRangeIfNew and Shuffle change the list they
 * extend.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public static class ListExtensions
{
	
	public static bool AddIfNew<T> (this IList<T> list, T item)
	{
		if (!list.Contains (item)) {
			list.Add (item);
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Expects a non-empty list, as does First.
	/// </summary>
	public static T Last<T> (this IList<T> list)
	{
		return list [list.Count - 1];
	}
	
	public static T First<T> (this IList<T> list)
	{
		return list [0];
	}
	
	public static void AddRangeIfNew<T> (this IList<T> list, IEnumerable<T> collection)
	{
		for (int i = 0; i < collection.Count (); i++) {
			T elem = collection.ElementAt (i);
			// The list grows during the loop, so an item repeated inside collection is added only
			// once.
			if (!list.Contains (elem))
				list.Add (elem);
		}
	}
	
	public static List<T> Intersect<T> (this List<T> list, IEnumerable<T> collection)
	{
		List<T> outList = new List<T> ();
		// Keeps the order of collection and any duplicates it holds.
		for (int i = 0; i < collection.Count (); i++) {
			T elem = collection.ElementAt (i);
			if (list.Contains (elem))
				outList.Add (elem);
		}
		
		return outList;
	}

	// Intersect with a function (i.e: x.ID == y.ID)
	public static List<T> Intersect<T> (this List<T> list, IEnumerable<T> collection, Func<T, T, bool> comparer)
	{
		List<T> outList = new List<T> ();
		for (int i = 0; i < collection.Count (); i++) {
			T elem = collection.ElementAt (i);
			for (int j = 0; j < list.Count; j++) {
				T elemCheck = list [j];
				if (comparer (elem, elemCheck)) {
					outList.Add (elem);
					// The break adds each collection item at most once, however many list items it
					// matches.
					break;
				}
			}                         
		}
       
		return outList;
	}

	public static List<T> Subtract<T> (this List<T> list, IEnumerable<T> collection)
	{
		List<T> outList = new List<T> ();
		for (int i = 0; i < list.Count(); i++) {
			T elem = list.ElementAt (i);
			if (!collection.Contains (elem))
				outList.Add (elem);
		}
		
		return outList;
	}

	public static void Shuffle<T> (this List<T> list)
	{
		int n = list.Count;
		while (n > 1) {
			n--;
			// The int max of Range is exclusive, so k spans 0..n and an item may stay in place, as
			// a Fisher–Yates shuffle requires.
			int k = UnityEngine.Random.Range(0,n + 1);
			T value = list [k];
			list [k] = list [n];
			list [n] = value;
		}
	}

	public static T Min<T> (this IList<T> list) where T : IComparable<T>
	{
		T min = list [0];
		// The strict comparison keeps the first of equal minima; the list needs at least one item.
		for (int i = 0; i < list.Count; i++) {
			if (list [i].CompareTo (min) < 0)
				min = list [i];
		}
		return min;
	}

	public static T Max<T> (this IList<T> list) where T : IComparable<T>
	{
		T max = list [0];
		for (int i = 0; i < list.Count; i++) {
			if (list [i].CompareTo (max) > 0)
				max = list [i];
		}
		return max;
	}

	public static int IndexOfMin<T> (this IList<T> list) where T : IComparable<T>
	{
		// Unlike Min and Max, empty input returns -1 here.
		if (list.Count == 0)
			return -1;

		T min = list [0];
		int index = 0;
		for (int i = 0; i < list.Count; i++) {
			if (list [i].CompareTo (min) < 0) {
				min = list [i];
				index = i;
			}
		}
		return index;
	}

	public static int IndexOfMax<T> (this IList<T> list) where T : IComparable<T>
	{
		if (list.Count == 0)
			return -1;

		T max = list [0];
		int index = 0;
		for (int i = 0; i < list.Count; i++) {
			if (list [i].CompareTo (max) > 0) {
				max = list [i];
				index = i;
			}
		}
		return index;
	}

	public static List<T> GetRangeSkipping<T> (this List<T> list, int fromIndex, int count, int skip)
	{
		List<T> range = new List<T> ();
        
		// count acts as an exclusive end index, not a length: fromIndex 1, count 6 and skip 1 on
		// ten items give indices 1, 3 and 5.
		var end = Math.Min (list.Count, count);
        
		for (int i = fromIndex; i < end; i += skip + 1) {
			range.Add (list [i]);
		}
        
		return range;
	}

	public static List<T> GetAllSkipping<T> (this List<T> list, int fromIndex, int skip)
	{
		List<T> range = new List<T> ();

		for (int i = fromIndex; i < list.Count; i += skip + 1) {
			range.Add (list [i]);
		}

		return range;
	}

	public static List<T> TempAppend<T> (this List<T> list, IEnumerable<T> collection)
	{
		List<T> appendList = new List<T> (list);
		appendList.AddRange (collection);

		return appendList;
	}
}
