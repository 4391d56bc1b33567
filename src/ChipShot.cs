/// <summary>
/// A free 1-damage shot that endless magazine hands out each turn; it lasts one play and one fight.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, dontOffer = true)]
public class ChipShot : Card
{
	public override string Name() => "Chip Shot";

	public override CardData GetData(State state) => new()
	{
		cost = 0,
		exhaust = true,
		temporary = true,
		art = Spr.cards_Cannon
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AAttack { damage = GetDmg(s, 1) }
	];
}
