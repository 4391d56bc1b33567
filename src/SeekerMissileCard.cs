/// <summary>
/// Launch a seeker missile, which finds the enemy ship's nearest part. A costs nothing; B launches
/// two.
/// </summary>
[CardMeta(deck = Deck.soggins, rarity = Rarity.uncommon, dontOffer = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class SeekerMissileCard : Card
{
	public override string Name() => "Seeker Missiles";

	public override CardData GetData(State state) => new()
	{
		cost = upgrade == Upgrade.A ? 0 : 1
	};

	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.B =>
		[
			new ASpawn { thing = new Missile { missileType = MissileType.seeker } },
			new ASpawn { thing = new Missile { missileType = MissileType.seeker }, offset = 1 }
		],
		_ =>
		[
			new ASpawn { thing = new Missile { missileType = MissileType.seeker } }
		]
	};
}
