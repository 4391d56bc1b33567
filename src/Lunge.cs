/// <summary>
/// Move 1 space (the other way when flipped), then shoot for 2. A hits for 3; B moves 2.
/// </summary>
[CardMeta(deck = Deck.peri, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class Lunge : Card
{
	public override string Name() => "Lunge";

	public override CardData GetData(State state) => new()
	{
		cost = 1,
		flippable = true
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AMove { dir = upgrade == Upgrade.B ? 2 : 1, targetPlayer = true },
		new AAttack { damage = GetDmg(s, upgrade == Upgrade.A ? 3 : 2) }
	];
}
