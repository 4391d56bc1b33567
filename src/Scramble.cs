/// <summary>
/// Move 2 spaces in a random direction and gain 1 evade. A costs nothing; B gives 2 evade.
/// </summary>
[CardMeta(deck = Deck.riggs, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class Scramble : Card
{
	public override string Name() => "Scramble";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 0 : 1
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AMove { dir = 2, isRandom = true, targetPlayer = true },
		new AStatus { status = Status.evade, statusAmount = upgrade == Upgrade.B ? 2 : 1, targetPlayer = true }
	];
}
