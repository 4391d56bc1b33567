/*
 * A pair of doubles used as point, size or scale, with componentwise arithmetic, rounding, length
 * and normalizing. Newtonsoft.Json builds it through the two-argument constructor. Equality and
 * hashing compare both components exactly, which lets Tooltips group panels by position in a
 * dictionary.
 */
using Newtonsoft.Json;

/// <summary>
/// A 2D point or size in game pixels.
/// </summary>
public struct Vec
{
	public double x;

	public double y;

	public static readonly Vec Zero = new Vec(0.0, 0.0);

	public static readonly Vec One = new Vec(1.0, 1.0);

	[JsonConstructor]
	public Vec(double x, double y)
	{
		this.x = x;
		this.y = y;
	}

	/// <summary>
	/// Math.Round rounds halves to even by default, so (2.5, 3.5) becomes (2, 4).
	/// </summary>
	public Vec round() => new Vec(Math.Round(x), Math.Round(y));

	public double len() => Math.Sqrt(x * x + y * y);

	public Vec normalized()
	{
		double length = len();
		// A zero-length vector returns Zero instead of dividing by zero, which would give NaN
		// components.
		return (length == 0.0) ? Zero : new Vec(x / length, y / length);
	}

	public static Vec operator +(Vec a, Vec b) => new Vec(a.x + b.x, a.y + b.y);

	public static Vec operator -(Vec a, Vec b) => new Vec(a.x - b.x, a.y - b.y);

	public static Vec operator -(Vec a) => new Vec(-a.x, -a.y);

	public static Vec operator *(Vec a, double b) => new Vec(a.x * b, a.y * b);

	public static Vec operator *(double b, Vec a) => new Vec(a.x * b, a.y * b);

	/// <summary>
	/// Multiplies each axis on its own: (2, 3) * (4, 5) gives (8, 15).
	/// </summary>
	public static Vec operator *(Vec a, Vec b) => new Vec(a.x * b.x, a.y * b.y);

	public static Vec operator /(Vec a, double b) => new Vec(a.x / b, a.y / b);

	public static Vec operator /(Vec a, Vec b) => new Vec(a.x / b.x, a.y / b.y);

	/// <summary>
	/// Exact comparison, so a component computed as 0.1 + 0.2 differs from 0.3.
	/// </summary>
	public static bool operator ==(Vec a, Vec b) => a.x == b.x && a.y == b.y;

	public static bool operator !=(Vec a, Vec b) => !(a == b);

	public override bool Equals(object obj) => obj is Vec v && v == this;

	public override int GetHashCode() => HashCode.Combine(x, y);

	public override string ToString() => $"({x}, {y})";
}
