/// <summary>
/// Traps the ship between a wall on one side and a forcefield on the other at combat start; the
/// side comes from onTheRightSide or a stored coin flip, with default columns 16 on the right and 3
/// on the left.
/// </summary>
public class MTrapped : FightModifier
{
	public bool? onTheRightSide;

	public int? sharp;

	public int? locationOfWall;

	public int? locationOfForcefield;

	public override string Name()
	{
		return "TRAPPED";
	}

	public override Spr Icon()
	{
		return Spr.icons_env_wall;
	}

	public override List<Tooltip> GetTooltips(State s, Combat c)
	{
		return new List<Tooltip>
		{
			new TTText(Loc.T("env.MTrapped.desc", "You're caught between a <c=keyword>wall</c> and a <c=keyword>forcefield</c>!"))
		};
	}

	public override List<CardAction> GetCombatStartActions(State s, Combat c)
	{
		if (!onTheRightSide.HasValue)
		{
			// The flip is stored, so later calls keep the same side.
			onTheRightSide = s.rngActions.Next() < 0.5;
		}
		if (onTheRightSide == true)
		{
			c.rightWall = locationOfWall ?? 16;
			c.leftForcefield = locationOfForcefield ?? 3;
		}
		else
		{
			c.leftWall = locationOfWall ?? 3;
			c.rightForcefield = locationOfForcefield ?? 16;
		}
		if (sharp.HasValue)
		{
			c.wallDamage = sharp;
		}
		return new List<CardAction>();
	}
}
