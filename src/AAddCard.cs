/// <summary>
/// Gives the player copies of a card: in a fight to the draw pile, hand or discard pile; outside a
/// fight to the deck.
/// </summary>
public class AAddCard : CardAction
{
	public Card card = new Card();

	public int amount = 1;

	public CardDestination destination = CardDestination.Deck;

	/// <summary>
	/// Only the tooltip's wording: "deck" rather than "draw pile" (outside a fight).
	/// </summary>
	public bool callItTheDeckNotTheDrawPile;

	public bool showCardTraitTooltips;

	public override void Begin(G g, State s, Combat c)
	{
		for (int i = 0; i < amount; i++)
		{
			Card copy = card.CopyWithNewId();
			copy.flipAnim = 1.0;
			if (s.route is Combat combat)
			{
				switch (destination)
				{
				case CardDestination.Hand:
					if (combat.hand.Count < Combat.MAX_HAND)
					{
						combat.hand.Add(copy);
					}
					else
					{
						combat.discard.Add(copy);
					}
					break;
				case CardDestination.Discard:
					combat.discard.Add(copy);
					break;
				default:
					s.deck.Insert(s.rngShuffle.NextInt() % (s.deck.Count + 1), copy);
					break;
				}
			}
			else
			{
				s.deck.Add(copy);
				s.storyVars.cardsOwned.Add(copy.Key());
			}
		}
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		string where = destination switch
		{
			CardDestination.Hand => "hand",
			CardDestination.Discard => "discard",
			_ => (callItTheDeckNotTheDrawPile || s.route is not Combat) ? "deck" : "drawPile"
		};
		List<Tooltip> list = [new TTGlossary("action.addCard." + where, amount), new TTCard { card = card }];
		if (showCardTraitTooltips)
		{
			list.AddRange(card.GetAllTooltips(s));
		}
		return list;
	}

	public override Icon? GetIcon(State s) => destination == CardDestination.Hand ? new Icon(Spr.icons_dest_hand, amount, Colors.textMain) : null;
}
