/// <summary>
/// Draw a card, and spend 1 shard to draw 2 more. A costs nothing; B draws 2 without shard.
/// </summary>
[CardMeta(deck = Deck.shard, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class MageHand : Card
{
	public override string Name() => "Mage Hand";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 0 : 1
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new ADrawCard { count = upgrade == Upgrade.B ? 2 : 1 },
		new ADrawCard { count = 2, shardcost = 1 }
	];
}
