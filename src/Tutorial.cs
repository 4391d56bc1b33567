/// <summary>
/// The first fight's pointers: the ship UI hands over the enemy's status and part boxes as it lays
/// them out, so a hint can point at them.
/// </summary>
public class Tutorial
{
	/// <summary>
	/// This frame's enemy status boxes, by status key.
	/// </summary>
	public Dictionary<string, Rect> enemyStatusBoxes = new Dictionary<string, Rect>();

	/// <summary>
	/// This frame's enemy part boxes, by part uuid.
	/// </summary>
	public Dictionary<int, Rect> enemyPartBoxes = new Dictionary<int, Rect>();

	public void AttachToEnemyStatus(G g, Ship ship, string statusKey, Box box)
	{
		if (!ship.isPlayerShip)
		{
			enemyStatusBoxes[statusKey] = box.rect;
		}
	}

	public void AttachToPart(G g, Ship ship, Part part, Box box)
	{
		if (!ship.isPlayerShip)
		{
			enemyPartBoxes[part.uuid] = box.rect;
		}
	}
}
