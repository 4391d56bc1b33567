/// <summary>
/// Geometry of shots in a fight.
/// </summary>
public static class CombatUtils
{
	/// <summary>
	/// A shot down column worldX toward target: a midrow object in the column stops it (unless
	/// the shot starts at that object, fromDrone), else it hits the target if a non-empty part
	/// stands in the column.
	/// </summary>
	public static RaycastResult RaycastGlobal(Combat c, Ship target, bool fromPlayer, int worldX, bool fromDrone = false)
	{
		RaycastResult result = new RaycastResult
		{
			worldX = worldX,
			fromPlayer = fromPlayer
		};
		if (!fromDrone && c.stuff.ContainsKey(worldX))
		{
			result.hitDrone = true;
			return result;
		}
		result.hitShip = target.HasNonEmptyPartAtWorldX(worldX);
		return result;
	}
}
