/// <summary>
/// Launch a seeker missile, which finds the enemy ship's nearest part. A costs nothing; B launches
/// a second seeker.
/// </summary>
[CardMeta(deck = Deck.soggins, rarity = Rarity.uncommon, dontOffer = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class SeekerMissileCard : Card
{
	public override string Name() => "Seeker Missiles";

	public virtual MissileType FirstMissile() => MissileType.seeker;

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 0 : 1
	};

	public override List<CardAction> GetActions(State s, Combat c)
	{
		List<CardAction> actions = [new ASpawn { thing = new Missile { missileType = FirstMissile() } }];
		if (upgrade == Upgrade.B)
		{
			actions.Add(new ASpawn { thing = new Missile { missileType = MissileType.seeker }, offset = 1 });
		}
		return actions;
	}
}
