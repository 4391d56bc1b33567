/// <summary>
/// Shoot for 1 and draw a card. A hits for 2; B draws 2.
/// </summary>
[CardMeta(deck = Deck.riggs, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class DrawCannon : Card
{
	public override string Name() => "Draw Cannon";

	public override CardData GetData(State state) => new()
	{
		cost = 1,
		art = Spr.cards_Cannon
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AAttack { damage = GetDmg(s, upgrade == Upgrade.A ? 2 : 1) },
		new ADrawCard { count = upgrade == Upgrade.B ? 2 : 1 }
	];
}
