/// <summary>
/// A 1-damage shot that stuns the part it hits. A costs nothing; B hits for 2.
/// </summary>
[CardMeta(deck = Deck.eunice, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class EMPSlug : Card
{
	public override string Name() => "EMP Slug";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 0 : 1,
		art = Spr.cards_Cannon
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AAttack { damage = GetDmg(s, upgrade == Upgrade.B ? 2 : 1), stunEnemy = true }
	];
}
