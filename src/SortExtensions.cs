/*
 * Sorting helpers that take a Comparison delegate. One sorts any IList in place through an
 * ArrayList adapter, and the other orders an IEnumerable lazily through LINQ. ComparisonComparer
 * wraps the delegate for both the generic and the non-generic comparer interfaces.
 */
using System.Collections;
using System.Collections.Generic;

using System.Linq;
 using System;

public static class SortExtensions {
	/// <summary>
	/// Sort the collection in place.  No copy will be made.  Uses the specified IComparer<T>.
	/// </summary>
	public static void Sort<T>(this IList<T> list, Comparison<T> comparison) {
		// The adapter lets the non-generic sort write into the list itself, which is why
		// ComparisonComparer also implements the object-based Compare.
		ArrayList.Adapter((IList)list).Sort(new ComparisonComparer<T>(comparison));
	}
	
	public static IEnumerable<T> OrderBy<T>(this IEnumerable<T> list, Comparison<T> comparison) {
		// Each element is its own key, so the comparison sees whole elements. The two-argument
		// call binds to Enumerable.OrderBy, not back to this method.
		return list.OrderBy(t => t, new ComparisonComparer<T>(comparison));
	}
}

public class ComparisonComparer<T> : IComparer, IComparer<T> {
	private readonly Comparison<T> _comparison;
	
	public ComparisonComparer(Comparison<T> comparison) {
		_comparison = comparison;
	}
	
	public int Compare(T x, T y) {
		return _comparison(x, y);
	}
	
	public int Compare(object o1, object o2) {
		return _comparison((T)o1, (T)o2);
	}
}
