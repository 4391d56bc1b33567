/// <summary>
/// What a shot down a column meets: a midrow object, or else a ship's part.
/// </summary>
public class RaycastResult
{
	public int worldX;

	public bool fromPlayer;

	public bool hitDrone;

	public bool hitShip;
}
