/// <summary>
/// The drone ship's basic card: 1 droneshift, so the player can shift the drones in front of the
/// ship. A gives 2; B also draws a card.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, dontOffer = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class DroneshiftColorless : Card
{
	public override string Name() => "Droneshift";

	public override CardData GetData(State state) => new()
	{
		cost = 0
	};

	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.B =>
		[
			new AStatus { status = Status.droneShift, statusAmount = 1, targetPlayer = true },
			new ADrawCard { count = 1 }
		],
		_ =>
		[
			new AStatus { status = Status.droneShift, statusAmount = upgrade == Upgrade.A ? 2 : 1, targetPlayer = true }
		]
	};
}
