/// <summary>
/// The first fight's pointers: the ship UI hands over the enemy's status and part boxes as it lays
/// them out. No hint points at them, so they are not kept.
/// </summary>
public class Tutorial
{
	public void AttachToEnemyStatus(G g, Ship ship, string statusKey, Box box)
	{
	}

	public void AttachToPart(G g, Ship ship, Part part, Box box)
	{
	}
}
