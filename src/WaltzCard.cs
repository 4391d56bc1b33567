/// <summary>
/// Step, evade, step: move 1, gain 1 evade, move 1 (the other way when flipped). A costs nothing;
/// B gives 2 evade.
/// </summary>
[CardMeta(deck = Deck.tooth, rarity = Rarity.uncommon, dontOffer = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class WaltzCard : Card
{
	public override string Name() => "Waltz";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 0 : 1,
		flippable = true
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AMove { dir = 1, targetPlayer = true },
		new AStatus { status = Status.evade, statusAmount = upgrade == Upgrade.B ? 2 : 1, targetPlayer = true },
		new AMove { dir = 1, targetPlayer = true }
	];
}
