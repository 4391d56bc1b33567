/// <summary>
/// Vent 2 heat and gain 1 shield. A costs nothing; B vents 3.
/// </summary>
[CardMeta(deck = Deck.eunice, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class HeatSink : Card
{
	public override string Name() => "Heat Sink";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 0 : 1
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AStatus { status = Status.heat, statusAmount = upgrade == Upgrade.B ? -3 : -2, targetPlayer = true },
		new AStatus { status = Status.shield, statusAmount = 1, targetPlayer = true }
	];
}
