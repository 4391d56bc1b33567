/// <summary>
/// The enemy's turn: its ship begins its turn and each part's intent is carried out, left to
/// right. Then (afterIntents) its ship ends its turn, it picks its next intents, the
/// environment acts and the player's next turn begins. A fight starts with the second half
/// (turn 0).
/// </summary>
public class AEnemyTurn : CardAction
{
	public bool afterIntents;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		Ship ship = c.otherShip;
		if (!afterIntents)
		{
			c.QueueFront(delegate
			{
				if (ship.hull > 0)
				{
					ship.OnBeginTurn(s, c);
					for (int i = 0; i < ship.parts.Count; i++)
					{
						Intent? intent = ship.parts[i].intent;
						if (intent != null)
						{
							ship.parts[i].intent = null;
							intent.Apply(s, c, ship, ship.x + i);
						}
					}
				}
				c.Queue(new AEnemyTurn { afterIntents = true });
			});
			return;
		}
		c.QueueFront(delegate
		{
			if (c.turn == 0)
			{
				// The fight's first turn: the draw pile is shuffled and the starting energy given.
				s.deck = s.deck.Shuffle(s.rngShuffle).ToList();
				c.energy = c.GetTurnEnergy(s);
			}
			else if (ship.hull > 0)
			{
				ship.OnAfterTurn(s, c);
			}
			c.SetEnemyIntents(s);
			if (c.modifier != null)
			{
				c.Queue(c.modifier.GetEnvironmentTurnActions(s, c));
			}
			c.Queue(new AStartPlayerTurn());
		});
	}
}
