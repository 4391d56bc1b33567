/// <summary>
/// Three 1-damage shots in quick succession for 2 energy. A fires four; B costs 1.
/// </summary>
[CardMeta(deck = Deck.tooth, rarity = Rarity.uncommon, dontOffer = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class Buckshot : Card
{
	public override string Name() => "Buckshot";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.B ? 1 : 2,
		art = Spr.cards_Cannon
	};

	public override List<CardAction> GetActions(State s, Combat c)
	{
		List<CardAction> list = new List<CardAction>();
		for (int i = 0; i < (upgrade == Upgrade.A ? 4 : 3); i++)
		{
			list.Add(new AAttack { damage = GetDmg(s, 1), fast = i > 0 });
		}
		return list;
	}
}
