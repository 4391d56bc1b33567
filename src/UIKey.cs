/// <summary>
/// Names a UI box from frame to frame, so hover and gamepad focus can follow it.
/// </summary>
public struct UIKey : IEquatable<UIKey>
{
	public UK k;

	public int v;

	public string? str;

	public UIKey(UK k, int v = 0, string? str = null)
	{
		this.k = k;
		this.v = v;
		this.str = str;
	}

	public static implicit operator UIKey(UK k) => new UIKey(k);

	public bool Equals(UIKey other) => k == other.k && v == other.v && str == other.str;

	public override bool Equals(object? obj) => obj is UIKey other && Equals(other);

	public override int GetHashCode() => HashCode.Combine(k, v, str);

	public static bool operator ==(UIKey a, UIKey b) => a.Equals(b);

	public static bool operator !=(UIKey a, UIKey b) => !a.Equals(b);

	public override string ToString() => $"{k}:{v}:{str}";
}
