/// <summary>
/// One round of repairs: heal 4 hull, then the card is gone for good.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.uncommon, dontOffer = true)]
public class EphemeralRepairs : Card
{
	public override string Name() => "Ephemeral Repairs";

	public override CardData GetData(State state) => new()
	{
		cost = 1,
		singleUse = true
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AHeal { healAmount = 4, targetPlayer = true }
	];
}
