/// <summary>
/// The part gives the player a card (usually trash) into the hand, draw pile or discard.
/// </summary>
public class IntentGiveCard : Intent
{
	/// <summary>
	/// The template card: Apply queues a copy made by CopyWithNewId, never this instance, and the
	/// tooltip shows this instance itself.
	/// </summary>
	public Card? card;

	public CardDestination destination = CardDestination.Discard;

	public override void Apply(State s, Combat c, Ship fromShip, int actualX)
	{
		// With no card, nothing is queued, and the tooltips hold only the glossary entry.
		if (card == null)
		{
			return;
		}
		c.Queue(new AAddCard
		{
			card = card.CopyWithNewId(),
			destination = destination
		});
	}

	/// <summary>
	/// Discard, and any destination other than Hand or Deck, falls back to the plain giveCard text.
	/// </summary>
	public override string GetSingleTooltip(State s, Combat c, Ship fromShip) => destination switch
	{
		CardDestination.Hand => "intent.giveCardHand",
		CardDestination.Deck => "intent.giveCardDeck",
		_ => "intent.giveCard"
	};

	public override List<Tooltip>? GetTooltips(State s, Combat c, Ship fromShip)
	{
		List<Tooltip> list = new List<Tooltip> { new TTGlossary(GetSingleTooltip(s, c, fromShip)) };
		if (card != null)
		{
			list.Add(new TTCard { card = card });
		}
		return list;
	}

	public override Spr? GetSprite(State s) => Spr.icons_dest_hand;
}
