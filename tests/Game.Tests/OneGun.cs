/// <summary>
/// A test enemy: one cannon at column 8 that aims damage at the player every turn.
/// </summary>
public class OneGun : AI
{
	public int hull = 3;

	public int damage = 2;

	public override Ship BuildShipForSelf(State s) => new Ship
	{
		x = 7,
		hull = hull,
		hullMax = hull,
		shieldMaxBase = 0,
		ai = this,
		parts = new List<Part>
		{
			new Part { type = PType.wing, key = "wing" },
			new Part { type = PType.cannon, key = "cannon" },
			new Part { type = PType.wing, key = "wing2" }
		}
	};

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip) => new EnemyDecision
	{
		intents = new List<Intent> { new IntentAttack { key = "cannon", damage = damage } }
	};
}
