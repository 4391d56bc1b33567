/// <summary>
/// The basic defence: 1 shield. A gives 2; B adds 1 temp shield on top.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, dontOffer = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class BasicShieldColorless : Card
{
	public override string Name() => "Shield";

	/// <summary>
	/// Cost is 1 whatever the upgrade, so only the actions differ; a discount on a copy still
	/// lowers it through GetDataWithOverrides, down to no less than 0.
	/// </summary>
	public override CardData GetData(State state) => new()
	{
		cost = 1
	};

	/// <summary>
	/// Only B takes its own arm, returning two AStatus actions that run shield then temp shield;
	/// None and A share the default arm, which picks 2 for A and 1 otherwise.
	/// </summary>
	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.B =>
		[
			new AStatus { status = Status.shield, statusAmount = 1, targetPlayer = true },
			new AStatus { status = Status.tempShield, statusAmount = 1, targetPlayer = true }
		],
		_ =>
		[
			new AStatus { status = Status.shield, statusAmount = upgrade == Upgrade.A ? 2 : 1, targetPlayer = true }
		]
	};
}
