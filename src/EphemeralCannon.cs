/// <summary>
/// One strong shot: 3 damage, then the card is gone for good.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.uncommon, dontOffer = true)]
public class EphemeralCannon : Card
{
	public override string Name() => "Ephemeral Cannon";

	public override CardData GetData(State state) => new()
	{
		cost = 1,
		singleUse = true,
		art = Spr.cards_Cannon
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AAttack { damage = GetDmg(s, 3) }
	];
}
