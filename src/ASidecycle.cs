/// <summary>
/// Removes the selected card from wherever it is and immediately queues an unskippable one-card
/// event offering of the same rarity, limited to one crew deck picked at random from those other
/// than the removed card's deck.
/// </summary>
public class ASidecycle : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		Card card = selectedCard;
		if (card != null)
		{
			g.state.RemoveCardFromWhereverItIs(card.uuid);
			s.GetCurrentQueue().QueueImmediate(new ACardOffering
			{
				amount = 1,
				limitDeck = s.characters.Select((Character ch) => ch.deckType).Where(delegate(Deck? d)
				{
					Deck cardDeck = selectedCard.GetMeta().deck;
					// A character with no deckType is kept, because HasValue is false and the
					// negation turns the comparison true.
					return !(d.GetValueOrDefault() == cardDeck && d.HasValue);
				}).ToList().Random(s.rngCardOfferings),
				rarityOverride = selectedCard.GetMeta().rarity,
				canSkip = false,
				overrideUpgradeChances = false,
				isEvent = true
			});
		}
	}

	public override string GetCardSelectText(State s)
	{
		return Loc.T("action.Sidecycle.GetCardSelectText", "Select a card to remove and replace with a random, same-rarity card from another deck.");
	}
}
