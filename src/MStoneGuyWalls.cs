/// <summary>
/// Walls the fight in at columns 5 and 16 by default at combat start, sets wall damage only when
/// sharp has a value, and shows a stone-guy background with direction zero.
/// </summary>
public class MStoneGuyWalls : FightModifier
{
	public int locationOfLeftWall = 5;

	public int locationOfRightWall = 16;

	/// <summary>
	/// Null by default, so the combat's wall damage is left as it is.
	/// </summary>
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
			new TTText(Loc.T("env.MStoneGuyWalls.desc", "You are walled in."))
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

	public override BG BGOverride()
	{
		return new BGStoneGuy
		{
			direction = 0.0
		};
	}
}
