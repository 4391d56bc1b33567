/// <summary>
/// An axis-aligned rectangle in game pixels: its corner (x, y) and its size (w, h).
/// </summary>
public struct Rect
{
	public double x;

	public double y;

	public double w;

	public double h;

	public Rect(double x, double y, double w, double h)
	{
		this.x = x;
		this.y = y;
		this.w = w;
		this.h = h;
	}

	public Vec xy => new Vec(x, y);

	public Vec Center() => new Vec(x + w / 2.0, y + h / 2.0);

	public Rect round() => new Rect(Math.Round(x), Math.Round(y), Math.Round(w), Math.Round(h));

	public bool Contains(Vec p) => p.x >= x && p.y >= y && p.x < x + w && p.y < y + h;

	public static Rect operator +(Rect r, Vec v) => new Rect(r.x + v.x, r.y + v.y, r.w, r.h);

	public override string ToString() => $"({x}, {y}, {w}, {h})";
}
