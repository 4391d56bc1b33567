/// <summary>
/// The ball from the sports match: kick a football into the midrow, where shots bounce it along.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.uncommon, dontOffer = true)]
public class SashaSoccerCard : Card
{
	public override string Name() => "Soccer Ball";

	public override CardData GetData(State state) => new()
	{
		cost = 1,
		exhaust = true
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new ASpawn { thing = new Football() }
	];
}
