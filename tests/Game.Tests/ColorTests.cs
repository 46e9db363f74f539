using Xunit;

// Shirt clash: ShirtUtils.GetColorsDiversity (left out until Team compiles) scores colours with the CIEDE2000
// difference of ColorUtils and counts a shirt colour as different from 32 up. Checked against published
// reference pairs, one of them across the hue wrap-around.
public class ColorTests
{
	[Theory]
	[InlineData(50.0, 2.6772, -79.7751, 50.0, 0.0, -82.7485, 2.0425)]
	[InlineData(50.0, 2.4900, -0.0010, 50.0, -2.4900, 0.0011, 7.2195)]
	[InlineData(50.0, 2.5000, 0.0, 73.0, 25.0, -18.0, 27.1492)]
	public void Ciede2000MatchesReferencePairs(double l1, double a1, double b1, double l2, double a2, double b2, double expected)
	{
		double d = ColorUtils.CompareColors(new ColorUtils.ColorCieLab(l1, a1, b1), new ColorUtils.ColorCieLab(l2, a2, b2), 1d, 1d, 1d);
		Assert.Equal(expected, d, 4);
	}

	[Fact]
	public void RedAndWhiteClashLessThanRedAndDarkRed()
	{
		ColorUtils.ColorCieLab white = ColorUtils.ConvertXYZColorToCieLab(ColorUtils.ConvertRBGColorToXYZ(255f, 255f, 255f));
		ColorUtils.ColorCieLab red = ColorUtils.ConvertXYZColorToCieLab(ColorUtils.ConvertRBGColorToXYZ(255f, 0f, 0f));
		ColorUtils.ColorCieLab darkRed = ColorUtils.ConvertXYZColorToCieLab(ColorUtils.ConvertRBGColorToXYZ(200f, 0f, 0f));
		Assert.Equal(100.0, white.l, 2);
		Assert.True(ColorUtils.CompareColors(red, white, 1d, 1d, 1d) >= 32.0);
		Assert.True(ColorUtils.CompareColors(red, darkRed, 1d, 1d, 1d) < 32.0);
	}
}
