using FSPRO;

/// <summary>
/// Shifts every movable midrow object dir columns (negative is left). An object that would
/// land on an immovable one stays where it is; one pushed past a wall is destroyed.
/// </summary>
public class ADroneMove : CardAction
{
	public int dir;

	public override void Begin(G g, State s, Combat c)
	{
		if (dir == 0 || c.stuff.Count == 0)
		{
			timer = 0.0;
			return;
		}
		Dictionary<int, StuffBase> moved = new Dictionary<int, StuffBase>();
		foreach (KeyValuePair<int, StuffBase> kv in c.stuff)
		{
			if (kv.Value.Immovable())
			{
				moved[kv.Key] = kv.Value;
			}
		}
		List<(int, StuffBase)> outOfBounds = new List<(int, StuffBase)>();
		foreach (KeyValuePair<int, StuffBase> kv in dir > 0 ? c.stuff.OrderByDescending((KeyValuePair<int, StuffBase> p) => p.Key) : c.stuff.OrderBy((KeyValuePair<int, StuffBase> p) => p.Key))
		{
			StuffBase thing = kv.Value;
			if (thing.Immovable())
			{
				continue;
			}
			int newX = kv.Key + dir;
			if (moved.ContainsKey(newX))
			{
				newX = kv.Key;
			}
			thing.x = newX;
			moved[newX] = thing;
			if ((c.leftWall is int left && newX < left) || (c.rightWall is int right && newX >= right))
			{
				outOfBounds.Add((newX, thing));
			}
		}
		c.stuff = moved;
		foreach ((int x, StuffBase _) in outOfBounds)
		{
			c.DestroyDroneAt(s, x, playerDidIt: true);
		}
		Audio.Play(Event.Status_EvadeUp);
	}

	public override List<Tooltip> GetTooltips(State s) => new List<Tooltip> { new TTGlossary(dir < 0 ? "action.droneMoveLeft" : "action.droneMoveRight", Math.Abs(dir)) };
}
