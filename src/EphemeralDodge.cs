/// <summary>
/// One big evasion: 3 evade, then the card is gone for good.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.uncommon, dontOffer = true)]
public class EphemeralDodge : Card
{
	public override string Name() => "Ephemeral Dodge";

	public override CardData GetData(State state) => new()
	{
		cost = 1,
		singleUse = true
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AStatus { status = Status.evade, statusAmount = 3, targetPlayer = true }
	];
}
