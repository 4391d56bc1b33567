/// <summary>
/// Launch an attack drone in front of the missile bay. A costs nothing; B's drone has a bubble
/// shield.
/// </summary>
[CardMeta(deck = Deck.goat, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class AttackDroneCard : Card
{
	public override string Name() => "Attack Drone";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 0 : 1
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new ASpawn { thing = new AttackDrone { bubbleShield = upgrade == Upgrade.B } }
	];
}
