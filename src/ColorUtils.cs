using System;

/// <summary>
/// Colour space conversions (sRGB -&gt; XYZ -&gt; CIE Lab, D65 white) and the CIEDE2000 colour
/// difference, used to tell how different two colours look.
/// </summary>
public static class ColorUtils
{
	public struct ColorXYZ
	{
		public double x;
		public double y;
		public double z;

		public ColorXYZ(double x, double y, double z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct ColorCieLab
	{
		public double l;
		public double a;
		public double b;

		public ColorCieLab(double l, double a, double b)
		{
			this.l = l;
			this.a = a;
			this.b = b;
		}
	}

	// Reference white D65 (2 degree observer), Y scaled to 100.
	private const double WhiteX = 95.047;
	private const double WhiteY = 100.0;
	private const double WhiteZ = 108.883;

	/// <summary>
	/// r, g and b are sRGB channels in the 0-255 range; the result has Y = 100 for white.
	/// </summary>
	public static ColorXYZ ConvertRBGColorToXYZ(float r, float g, float b)
	{
		double rLinear = SRGBToLinear(r / 255.0) * 100.0;
		double gLinear = SRGBToLinear(g / 255.0) * 100.0;
		double bLinear = SRGBToLinear(b / 255.0) * 100.0;

		return new ColorXYZ(
			rLinear * 0.4124 + gLinear * 0.3576 + bLinear * 0.1805,
			rLinear * 0.2126 + gLinear * 0.7152 + bLinear * 0.0722,
			rLinear * 0.0193 + gLinear * 0.1192 + bLinear * 0.9505);
	}

	public static ColorCieLab ConvertXYZColorToCieLab(ColorXYZ xyz)
	{
		double fx = LabF(xyz.x / WhiteX);
		double fy = LabF(xyz.y / WhiteY);
		double fz = LabF(xyz.z / WhiteZ);

		return new ColorCieLab(116.0 * fy - 16.0, 500.0 * (fx - fy), 200.0 * (fy - fz));
	}

	/// <summary>
	/// CIEDE2000 difference between two Lab colours; kL, kC and kH weight lightness, chroma and hue
	/// (1 each for the standard formula). 0 means the same colour; about 2 is barely visible.
	/// </summary>
	public static double CompareColors(ColorCieLab lab1, ColorCieLab lab2, double kL, double kC, double kH)
	{
		double c1 = Math.Sqrt(lab1.a * lab1.a + lab1.b * lab1.b);
		double c2 = Math.Sqrt(lab2.a * lab2.a + lab2.b * lab2.b);
		double cMean7 = Math.Pow((c1 + c2) / 2.0, 7.0);
		double g = 0.5 * (1.0 - Math.Sqrt(cMean7 / (cMean7 + Pow25To7)));

		double a1 = (1.0 + g) * lab1.a;
		double a2 = (1.0 + g) * lab2.a;
		double c1p = Math.Sqrt(a1 * a1 + lab1.b * lab1.b);
		double c2p = Math.Sqrt(a2 * a2 + lab2.b * lab2.b);
		double h1p = HueDegrees(lab1.b, a1);
		double h2p = HueDegrees(lab2.b, a2);

		double deltaL = lab2.l - lab1.l;
		double deltaC = c2p - c1p;
		double deltah = 0.0;
		double hMean = h1p + h2p;
		if (c1p * c2p != 0.0)
		{
			deltah = h2p - h1p;
			if (deltah > 180.0)
			{
				deltah -= 360.0;
			}
			else if (deltah < -180.0)
			{
				deltah += 360.0;
			}

			if (Math.Abs(h1p - h2p) <= 180.0)
			{
				hMean = (h1p + h2p) / 2.0;
			}
			else if (h1p + h2p < 360.0)
			{
				hMean = (h1p + h2p + 360.0) / 2.0;
			}
			else
			{
				hMean = (h1p + h2p - 360.0) / 2.0;
			}
		}
		double deltaH = 2.0 * Math.Sqrt(c1p * c2p) * Math.Sin(ToRadians(deltah / 2.0));

		double lMean = (lab1.l + lab2.l) / 2.0;
		double cpMean = (c1p + c2p) / 2.0;

		double t = 1.0
			- 0.17 * Math.Cos(ToRadians(hMean - 30.0))
			+ 0.24 * Math.Cos(ToRadians(2.0 * hMean))
			+ 0.32 * Math.Cos(ToRadians(3.0 * hMean + 6.0))
			- 0.20 * Math.Cos(ToRadians(4.0 * hMean - 63.0));
		double deltaTheta = 30.0 * Math.Exp(-Math.Pow((hMean - 275.0) / 25.0, 2.0));
		double cpMean7 = Math.Pow(cpMean, 7.0);
		double rC = 2.0 * Math.Sqrt(cpMean7 / (cpMean7 + Pow25To7));
		double lMean50 = (lMean - 50.0) * (lMean - 50.0);
		double sL = 1.0 + 0.015 * lMean50 / Math.Sqrt(20.0 + lMean50);
		double sC = 1.0 + 0.045 * cpMean;
		double sH = 1.0 + 0.015 * cpMean * t;
		double rT = -Math.Sin(ToRadians(2.0 * deltaTheta)) * rC;

		double termL = deltaL / (kL * sL);
		double termC = deltaC / (kC * sC);
		double termH = deltaH / (kH * sH);

		return Math.Sqrt(termL * termL + termC * termC + termH * termH + rT * termC * termH);
	}

	private const double Pow25To7 = 6103515625.0;

	private static double SRGBToLinear(double c)
	{
		return c <= 0.04045 ? c / 12.92 : Math.Pow((c + 0.055) / 1.055, 2.4);
	}

	private static double LabF(double t)
	{
		return t > 0.008856 ? Math.Pow(t, 1.0 / 3.0) : 7.787 * t + 16.0 / 116.0;
	}

	// Hue angle in degrees in [0, 360); 0 for a colour with no chroma.
	private static double HueDegrees(double b, double a)
	{
		if (a == 0.0 && b == 0.0)
		{
			return 0.0;
		}
		double h = Math.Atan2(b, a) * 180.0 / Math.PI;
		return h < 0.0 ? h + 360.0 : h;
	}

	private static double ToRadians(double degrees)
	{
		return degrees * Math.PI / 180.0;
	}
}
