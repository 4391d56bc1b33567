/// <summary>
/// A card's upgrade: none yet, or one of its two paths.
/// </summary>
public enum Upgrade
{
	None,
	A,
	B
}
