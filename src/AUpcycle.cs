/// <summary>
/// Removes the selected card and immediately queues an unskippable one-card event offering one
/// rarity tier higher, limited to the card's deck only when a crew member uses that deck, otherwise
/// with no limit set.
/// </summary>
public class AUpcycle : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		Card card = selectedCard;
		if (card != null)
		{
			g.state.RemoveCardFromWhereverItIs(card.uuid);
			Deck selectedDeck = selectedCard.GetMeta().deck;
			// selectedDeck always has a value here, so a match needs a crew deckType equal to it;
			// characters without a deck never match.
			Deck? limitDeck = s.characters.Any(delegate(Character ch)
			{
				Deck? deckType = ch.deckType;
				Deck? deck = selectedDeck;
				return deckType.GetValueOrDefault() == deck.GetValueOrDefault() && deckType.HasValue == deck.HasValue;
			}) ? new Deck?(selectedDeck) : ((Deck?)null);
			Rarity rarity = selectedCard.GetMeta().rarity;
			// Rare maps to itself, so a rare card is replaced by another rare; common gives
			// uncommon, uncommon gives rare.
			Rarity rarityOverride = rarity switch
			{
				Rarity.common => Rarity.uncommon,
				Rarity.uncommon => Rarity.rare,
				Rarity.rare => Rarity.rare
			};
			s.GetCurrentQueue().QueueImmediate(new ACardOffering
			{
				amount = 1,
				limitDeck = limitDeck,
				rarityOverride = rarityOverride,
				canSkip = false,
				overrideUpgradeChances = false,
				isEvent = true
			});
		}
	}

	public override string GetCardSelectText(State s)
	{
		return Loc.T("action.Upcycle.GetCardSelectText", "Select a card to remove and replace with a random rarer card. <c=keyword>If the card belonged to a crewmate, the replacement will as well.</c>");
	}
}
