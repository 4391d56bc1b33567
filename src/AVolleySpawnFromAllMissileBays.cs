/// <summary>
/// A player's spawn from a ship with several missile bays: one launch from each active bay.
/// </summary>
public class AVolleySpawnFromAllMissileBays : CardAction
{
	public ASpawn spawn = new ASpawn();

	public override void Begin(G g, State s, Combat c)
	{
		List<CardAction> launches = new List<CardAction>();
		for (int i = 0; i < s.ship.parts.Count; i++)
		{
			Part part = s.ship.parts[i];
			if (part.type == PType.missiles && part.active)
			{
				ASpawn copy = Mutil.DeepCopy(spawn);
				copy.fromX = i;
				copy.multiBayVolley = true;
				launches.Add(copy);
			}
		}
		timer = 0.0;
		c.QueueImmediate(launches);
	}
}
