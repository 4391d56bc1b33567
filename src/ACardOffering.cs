/// <summary>
/// Offers cards to pick one from: the card reward after a fight, and the cards events and cards
/// hand out. The cards come from the crew's decks (or limitDeck) at rolled rarities.
/// </summary>
public class ACardOffering : CardAction
{
	public int amount = 3;

	public Deck? limitDeck;

	public Rarity? rarityOverride;

	public BattleType battleType;

	public bool canSkip = true;

	/// <summary>
	/// Picked during a fight: the card goes to the hand.
	/// </summary>
	public bool inCombat;

	public bool isEvent;

	public bool makeAllCardsTemporary;

	/// <summary>
	/// Every offered card comes upgraded (to one of its paths).
	/// </summary>
	public bool overrideUpgradeChances;

	/// <summary>
	/// Energy taken off the offered cards' cost.
	/// </summary>
	public int discount;

	public override Route? BeginWithRoute(G g, State s, Combat c)
	{
		timer = 0.0;
		return new CardReward
		{
			cards = GetOffering(s, amount, limitDeck, battleType, rarityOverride, overrideUpgradeChances, makeAllCardsTemporary, discount),
			canSkip = canSkip,
			inCombat = inCombat
		};
	}

	/// <summary>
	/// The decks an offering draws from: the one asked for, else each present crew member's deck.
	/// </summary>
	public static List<Deck> GetDecks(State s, Deck? limitDeck)
	{
		if (limitDeck.HasValue)
		{
			return [limitDeck.Value];
		}
		return (from ch in s.characters
			where ch.deckType.HasValue && !s.CharacterIsMissing(ch.deckType)
			select ch.deckType!.Value).Distinct().ToList();
	}

	/// <summary>
	/// Rolls a card's rarity: rares and uncommons come more often after an elite or a boss.
	/// </summary>
	public static Rarity RollRarity(Rand rng, BattleType battleType)
	{
		double roll = rng.Next();
		(double rare, double uncommon) = battleType switch
		{
			BattleType.Boss => (0.5, 0.4),
			BattleType.Elite => (0.25, 0.4),
			_ => (0.1, 0.3)
		};
		if (roll < rare)
		{
			return Rarity.rare;
		}
		return (roll < rare + uncommon) ? Rarity.uncommon : Rarity.common;
	}

	/// <summary>
	/// Up to count different cards that rewards may offer (released, not dontOffer) from the
	/// decks; a rarity with nothing left falls back to any rarity.
	/// </summary>
	public static List<Card> GetOffering(State s, int count, Deck? limitDeck, BattleType battleType, Rarity? rarityOverride, bool overrideUpgradeChances, bool makeAllCardsTemporary, int discount)
	{
		List<Deck> decks = GetDecks(s, limitDeck);
		List<CardMeta> pool = (from m in DB.cardMetas.Values
			where decks.Contains(m.deck) && !m.unreleased && !m.dontOffer
			orderby m.key
			select m).ToList();
		List<Card> list = new List<Card>();
		for (int i = 0; i < count && pool.Count > 0; i++)
		{
			Rarity rarity = rarityOverride ?? RollRarity(s.rngCardOfferings, battleType);
			List<CardMeta> ofRarity = pool.Where((CardMeta m) => m.rarity == rarity).ToList();
			if (ofRarity.Count == 0 && rarityOverride.HasValue)
			{
				break;
			}
			CardMeta meta = (ofRarity.Count > 0 ? ofRarity : pool).Random(s.rngCardOfferings);
			pool.Remove(meta);
			Card card = (Card)Activator.CreateInstance(DB.cards[meta.key])!;
			if (overrideUpgradeChances && meta.upgradesTo.Length > 0)
			{
				card.upgrade = meta.upgradesTo.Random(s.rngCardOfferings);
			}
			if (makeAllCardsTemporary)
			{
				card.temporaryOverride = true;
			}
			card.discount = discount;
			list.Add(card);
		}
		return list;
	}

	public override List<Tooltip> GetTooltips(State s) => [new TTGlossary("action.cardOffering", amount)];
}
