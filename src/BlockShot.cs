/// <summary>
/// Shield and shoot at once: 1 shield and 1 damage. A hits for 2; B shields for 2.
/// </summary>
[CardMeta(deck = Deck.dizzy, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class BlockShot : Card
{
	public override string Name() => "Block Shot";

	public override CardData GetData(State state) => new()
	{
		cost = 1
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AStatus { status = Status.shield, statusAmount = upgrade == Upgrade.B ? 2 : 1, targetPlayer = true },
		new AAttack { damage = GetDmg(s, upgrade == Upgrade.A ? 2 : 1) }
	];
}
