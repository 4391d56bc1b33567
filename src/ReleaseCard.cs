/// <summary>
/// What a catch hands back: the caught midrow object, turned round, released again in front of the
/// missile bay. Free, and gone after one play.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, dontOffer = true, unreleased = true)]
public class ReleaseCard : Card
{
	public StuffBase? thing;

	public override string Name() => "Release";

	public override CardData GetData(State state) => new()
	{
		cost = 0,
		temporary = true,
		exhaust = true
	};

	public override List<CardAction> GetActions(State s, Combat c) => thing == null ? [] :
	[
		new ASpawn { thing = Mutil.DeepCopy(thing) }
	];
}
