/// <summary>
/// Gain 1 shard. A costs nothing; B gains 2.
/// </summary>
[CardMeta(deck = Deck.shard, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class UnpoweredShardCard : Card
{
	public override string Name() => "Unpowered Shard";

	/// <summary>
	/// Upgrade A drops the cost from 1 to 0; no upgrade and B both cost 1.
	/// </summary>
	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 0 : 1,
		art = Spr.cards_powerdrain
	};

	/// <summary>
	/// Upgrade B raises the shard gained from 1 to 2; no upgrade and A give 1, always to the
	/// player.
	/// </summary>
	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AStatus { status = Status.shard, statusAmount = upgrade == Upgrade.B ? 2 : 1, targetPlayer = true }
	];
}
