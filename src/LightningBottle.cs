/// <summary>
/// Stored energy: kept in hand until needed, then gives 2 energy and is gone for the fight. A gives
/// 3; B draws a card too.
/// </summary>
[CardMeta(deck = Deck.tooth, rarity = Rarity.uncommon, dontOffer = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class LightningBottle : Card
{
	public override string Name() => "Lightning in a Bottle";

	public override CardData GetData(State state) => new()
	{
		cost = 0,
		retain = true,
		exhaust = true
	};

	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.B =>
		[
			new AEnergy { changeAmount = 2 },
			new ADrawCard { count = 1 }
		],
		_ =>
		[
			new AEnergy { changeAmount = upgrade == Upgrade.A ? 3 : 2 }
		]
	};
}
