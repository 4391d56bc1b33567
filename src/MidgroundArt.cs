/// <summary>
/// Midground art choices; None, the first, is the enum's zero default.
/// </summary>
public enum MidgroundArt
{
	None,
	Asteroids,
	JaggedRocks,
	ScrapField,
	SpaceStation
}
