/// <summary>
/// Where effects start on a ship, in combat-world pixels: a part's cannon mount (the edge facing
/// the other ship) and its back (the chassis line). localX is the part's column from the ship's
/// left edge.
/// </summary>
public static class FxPositions
{
	public const double PLAYER_Y = 111.0;

	public const double ENEMY_Y = 19.0;

	public static Vec Cannon(int localX, bool isPlayerShip) => new Vec(localX * 16 + 8, isPlayerShip ? (PLAYER_Y - 32.0) : (ENEMY_Y + 1.0));

	public static Vec Back(int localX, bool isPlayerShip) => new Vec(localX * 16 + 8, isPlayerShip ? PLAYER_Y : (ENEMY_Y - 32.0));
}
