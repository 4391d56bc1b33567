/// <summary>
/// The midrow's turn: every object acts, left to right (missiles fly off and hit). Unless
/// ignoreEnemyTurn, the enemy's turn follows.
/// </summary>
public class ADroneTurn : CardAction
{
	public bool ignoreEnemyTurn;

	public override void Begin(G g, State s, Combat c)
	{
		List<CardAction> actions = new List<CardAction>();
		foreach (int x in c.stuff.Keys.OrderBy((int k) => k).ToList())
		{
			if (!c.stuff.TryGetValue(x, out StuffBase? thing))
			{
				continue;
			}
			List<CardAction>? thingActions = thing.GetActions(s, c);
			if (thing is Missile)
			{
				// The missile leaves the row and flies at its target; the hit lands as it arrives.
				c.stuff.Remove(x);
				c.stuffOutro.Add(thing);
			}
			if (thingActions != null)
			{
				actions.AddRange(thingActions);
			}
		}
		if (!ignoreEnemyTurn)
		{
			actions.Add(new AEnemyTurn());
		}
		if (actions.Count == 0)
		{
			timer = 0.0;
		}
		c.QueueImmediate(actions);
	}
}
