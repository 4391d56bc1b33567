/// <summary>
/// A wall of shields: 2 shield and 2 temp shield for 2 energy. A costs 1; B gives 3 shield.
/// </summary>
[CardMeta(deck = Deck.dizzy, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class BlockParty : Card
{
	public override string Name() => "Block Party";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 1 : 2
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AStatus { status = Status.shield, statusAmount = upgrade == Upgrade.B ? 3 : 2, targetPlayer = true },
		new AStatus { status = Status.tempShield, statusAmount = 2, targetPlayer = true }
	];
}
