/// <summary>
/// The part launches a missile of missileType at the player from its column.
/// </summary>
public class IntentMissile : Intent
{
	public MissileType missileType;

	public int xDir;

	public bool bubbleShield;

	public override void Apply(State s, Combat c, Ship fromShip, int actualX)
	{
		// fromX is the part's column relative to its ship, and a new missile is built on each
		// Apply.
		c.Queue(new ASpawn
		{
			fromPlayer = false,
			fromX = actualX - fromShip.x,
			thing = new Missile
			{
				missileType = missileType,
				targetPlayer = true,
				xDir = xDir,
				bubbleShield = bubbleShield
			}
		});
	}

	public override string GetSingleTooltip(State s, Combat c, Ship fromShip) => "intent.missile";

	/// <summary>
	/// A missile built with the same settings as in Apply supplies the tooltips, so they describe
	/// what will launch.
	/// </summary>
	public override List<Tooltip>? GetTooltips(State s, Combat c, Ship fromShip) =>
		[.. base.GetTooltips(s, c, fromShip)!, .. new Missile { missileType = missileType, targetPlayer = true, xDir = xDir, bubbleShield = bubbleShield }.GetTooltips()];

	/// <summary>
	/// The icon depends on the missile type.
	/// </summary>
	public override Spr? GetSprite(State s) => Missile.missileData[missileType].icon;
}
