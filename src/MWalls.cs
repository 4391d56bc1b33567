/// <summary>
/// Walls the fight in at columns 3 and 17 by default when combat starts, and sets wall damage only
/// when sharp has a value; it queues no actions.
/// </summary>
public class MWalls : FightModifier
{
	public int locationOfLeftWall = 3;

	public int locationOfRightWall = 17;

	public int? sharp;

	public override string Name()
	{
		return "WALLED";
	}

	public override Spr Icon()
	{
		return Spr.icons_env_wall;
	}

	public override List<Tooltip> GetTooltips(State s, Combat c)
	{
		return new List<Tooltip>
		{
			new TTText(Loc.T("env.MWalls.desc", "You are walled in."))
		};
	}

	public override List<CardAction> GetCombatStartActions(State s, Combat c)
	{
		c.rightWall = locationOfRightWall;
		c.leftWall = locationOfLeftWall;
		if (sharp.HasValue)
		{
			c.wallDamage = sharp;
		}
		return new List<CardAction>();
	}
}
