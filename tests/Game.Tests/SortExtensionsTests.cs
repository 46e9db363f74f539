/*
 * Checks that SortExtensions.Sort reorders the given list itself by the comparer, here in
 * descending order.
 */
using System.Collections.Generic;
using Xunit;

public class SortExtensionsTests
{
	[Fact]
	public void SortReordersTheCallersListInPlace()
	{
		var list = new List<int> { 3, 1, 2 };
		SortExtensions.Sort(list, (a, b) => b.CompareTo(a));
		Assert.Equal(new[] { 3, 2, 1 }, list);
	}
}
