/// <summary>
/// Two 1-damage shots. A fires three; B fires two 2-damage shots for 2 energy.
/// </summary>
[CardMeta(deck = Deck.peri, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class MultiShot : Card
{
	public override string Name() => "Multi Shot";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.B ? 2 : 1,
		art = Spr.cards_Cannon
	};

	public override List<CardAction> GetActions(State s, Combat c)
	{
		int shots = upgrade == Upgrade.A ? 3 : 2;
		int damage = GetDmg(s, upgrade == Upgrade.B ? 2 : 1);
		List<CardAction> list = new List<CardAction>();
		for (int i = 0; i < shots; i++)
		{
			list.Add(new AAttack { damage = damage, fast = i > 0 });
		}
		return list;
	}
}
