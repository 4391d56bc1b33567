/// <summary>
/// A 1-damage shot that leaves the hit part weak. A hits for 2; B costs nothing.
/// </summary>
[CardMeta(deck = Deck.tooth, rarity = Rarity.uncommon, dontOffer = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class BruiseCard : Card
{
	public override string Name() => "Bruise";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.B ? 0 : 1,
		art = Spr.cards_Cannon
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AAttack { damage = GetDmg(s, upgrade == Upgrade.A ? 2 : 1), weaken = true }
	];
}
