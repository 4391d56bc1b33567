/// <summary>
/// The leech: shoot for 1 and heal 1; it exhausts. A hits for 2; B heals 2.
/// </summary>
[CardMeta(deck = Deck.dracula, rarity = Rarity.rare, dontOffer = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class DraculaCard : Card
{
	public override string Name() => "Leech";

	public override CardData GetData(State state) => new()
	{
		cost = 1,
		exhaust = true
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AAttack { damage = GetDmg(s, upgrade == Upgrade.A ? 2 : 1) },
		new AHeal { healAmount = upgrade == Upgrade.B ? 2 : 1, targetPlayer = true }
	];
}
