/// <summary>
/// The basic move: 1 space, the other way when flipped. A moves 2; B costs nothing.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, dontOffer = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class DodgeColorless : Card
{
	public override string Name() => "Dodge";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.B ? 0 : 1,
		flippable = true
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AMove
		{
			dir = upgrade == Upgrade.A ? 2 : 1,
			targetPlayer = true
		}
	];
}
