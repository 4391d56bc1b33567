/// <summary>
/// Shift every drone 1 space (the other way when flipped) and gain 1 droneshift. A costs nothing;
/// B gives 2 droneshift.
/// </summary>
[CardMeta(deck = Deck.goat, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class DroneShiftCard : Card
{
	public override string Name() => "Drone Shift";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 0 : 1,
		flippable = true
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new ADroneMove { dir = 1 },
		new AStatus { status = Status.droneShift, statusAmount = upgrade == Upgrade.B ? 2 : 1, targetPlayer = true }
	];
}
