/// <summary>
/// Pull up the admin tools: draw 2 cards. A draws 3; B costs nothing.
/// </summary>
[CardMeta(deck = Deck.hacker, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class AdminDeployCard : Card
{
	public override string Name() => "Admin Deploy";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.B ? 0 : 1,
		art = Spr.cards_Desktop
	};

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new ADrawCard { count = upgrade == Upgrade.A ? 3 : 2 }
	];
}
