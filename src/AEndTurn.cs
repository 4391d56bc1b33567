/// <summary>
/// Ends the player's turn: the hand is discarded (but retained cards), energy is lost, the
/// player's ship ends its turn, then the midrow and the enemy take theirs.
/// </summary>
public class AEndTurn : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		if (!c.isPlayerTurn)
		{
			timer = 0.0;
			return;
		}
		c.isPlayerTurn = false;
		c.energy = 0;
		foreach (Card card in c.hand.ToList())
		{
			if (!card.GetDataWithOverrides(s).retain)
			{
				c.hand.Remove(card);
				// Buoyant cards float to the top of the draw pile instead of the discard.
				if (card.GetDataWithOverrides(s).buoyant)
				{
					s.deck.Insert(0, card);
				}
				else
				{
					c.SendCardToDiscard(card);
				}
			}
		}
		c.QueueFront(delegate
		{
			s.ship.OnAfterTurn(s, c);
			c.Queue(new ADroneTurn());
		});
	}
}
