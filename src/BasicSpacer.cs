/// <summary>
/// The twin-hulled ship's basic card: move 2 spaces, the other way when flipped. A costs nothing;
/// B also gives 1 shield.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, dontOffer = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class BasicSpacer : Card
{
	public override string Name() => "Spacer";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 0 : 1,
		flippable = true
	};

	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.B =>
		[
			new AMove { dir = 2, targetPlayer = true },
			new AStatus { status = Status.shield, statusAmount = 1, targetPlayer = true }
		],
		_ =>
		[
			new AMove { dir = 2, targetPlayer = true }
		]
	};
}
