using System.Globalization;

/// <summary>
/// A colour with components from 0 to 1; gain and Lerp may push them past 1 for additive glows.
/// </summary>
public struct Color
{
	public double r;

	public double g;

	public double b;

	public double a;

	public Color(double r, double g, double b, double a = 1.0)
	{
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	/// <summary>
	/// Packed as 0xAARRGGBB.
	/// </summary>
	public Color(uint argb)
		: this((argb >> 16 & 0xFF) / 255.0, (argb >> 8 & 0xFF) / 255.0, (argb & 0xFF) / 255.0, (argb >> 24 & 0xFF) / 255.0)
	{
	}

	/// <summary>
	/// "rrggbb" or "rrggbbaa", with or without a leading #.
	/// </summary>
	public Color(string hex)
		: this(0, 0, 0)
	{
		hex = hex.TrimStart('#');
		r = Byte(hex, 0);
		g = Byte(hex, 2);
		b = Byte(hex, 4);
		a = hex.Length >= 8 ? Byte(hex, 6) : 1.0;
	}

	private static double Byte(string hex, int at) => int.Parse(hex.Substring(at, 2), NumberStyles.HexNumber) / 255.0;

	public Color gain(double amt) => new Color(r * amt, g * amt, b * amt, a * amt);

	public Color fadeAlpha(double amt) => new Color(r, g, b, a * amt);

	public Color normalize()
	{
		double max = Math.Max(r, Math.Max(g, b));
		return (max <= 0.0) ? this : new Color(r / max, g / max, b / max, a);
	}

	/// <summary>
	/// Component-wise sums and products (flashes add up; tints multiply).
	/// </summary>
	public static Color operator +(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);

	public static Color operator *(Color a, Color b) => new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);

	public static Color Lerp(Color a, Color b, double t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);

	/// <summary>
	/// Samples evenly spaced stops at t from 0 to 1.
	/// </summary>
	public static Color Gradient(List<Color> stops, double t)
	{
		if (stops.Count == 1)
		{
			return stops[0];
		}
		double position = Math.Clamp(t, 0.0, 1.0) * (stops.Count - 1);
		int index = Math.Min((int)position, stops.Count - 2);
		return Lerp(stops[index], stops[index + 1], position - index);
	}

	/// <summary>
	/// Premultiplied, as the sprite batch blends.
	/// </summary>
	public Microsoft.Xna.Framework.Color ToMgColor() => new Microsoft.Xna.Framework.Color((float)(r * a), (float)(g * a), (float)(b * a), (float)a);
}
