/// <summary>
/// The basic attack every ship starts with: 1 damage. A hits for 2; B costs nothing.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, dontOffer = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class CannonColorless : Card
{
	public override string Name() => "Cannon";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.B ? 0 : 1,
		art = Spr.cards_Cannon
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AAttack
		{
			damage = GetDmg(s, upgrade == Upgrade.A ? 2 : 1)
		}
	];
}
