/// <summary>
/// A missile's kind; Missile.missileData holds each one's damage, colour and icon.
/// </summary>
public enum MissileType
{
	normal,
	heavy,
	corrode,
	seeker,
	breacher,
	shaker,
	punch
}
