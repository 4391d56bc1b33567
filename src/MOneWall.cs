/// <summary>
/// Places a single wall at combat start, on the side set by onTheRightSide or by a coin flip, at
/// locationOfWall or at the default column, 16 on the right or 3 on the left.
/// </summary>
public class MOneWall : FightModifier
{
	public bool? onTheRightSide;

	public int? sharp;

	public int? locationOfWall;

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
			new TTText(Loc.T("env.MOneWall.desc", "Something is completely walling movement off on one side."))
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
		}
		else
		{
			c.leftWall = locationOfWall ?? 3;
		}
		// A null sharp leaves wall damage unchanged.
		if (sharp.HasValue)
		{
			c.wallDamage = sharp;
		}
		return new List<CardAction>();
	}
}
