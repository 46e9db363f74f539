using System.Collections.Generic;
using FootballManagement;
using UnityEngine;
using Xunit;

// Shirt clash: the second team takes the first of its shirts whose main colour differs from the
// picked shirt's by the CIEDE2000 limit (32): dark red is too close to red, white is not.
public class ColorTests
{
	static ShirtData Plain(Color color)
	{
		return new ShirtData { shirtStyle = ShirtStyle.Plain, shirtColors = new List<Color> { color } };
	}

	[Fact]
	public void MostDifferentShirtSkipsTheShirtThatClashes()
	{
		List<ShirtData> shirts = new List<ShirtData> { Plain(new Color(0.8f, 0f, 0f)), Plain(Color.white) };

		Assert.Equal(1, ShirtUtils.GetMostDifferentShirtIndex(Plain(Color.red), shirts));
	}
}
