/// <summary>
/// Shuffle the hand's order and draw a card, then move 1 space at random. A costs nothing; B draws
/// 2.
/// </summary>
[CardMeta(deck = Deck.hacker, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class RerollCard : Card
{
	public override string Name() => "Reroll";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 0 : 1,
		art = Spr.cards_Desktop
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AShuffleHand(),
		new ADrawCard { count = upgrade == Upgrade.B ? 2 : 1 },
		new AMove { dir = 1, isRandom = true, targetPlayer = true }
	];
}
