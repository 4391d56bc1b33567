/// <summary>
/// Conveyor environment: at combat start it places walls at columns 5 and 15 by default and sets
/// wall damage when sharp has a value; on each environment turn it queues a midrow move by dir.
/// </summary>
public class MConveyor : FightModifier
{
	public int dir = 2;

	public int locationOfLeftWall = 5;

	public int locationOfRightWall = 15;

	/// <summary>
	/// The default of 2 becomes the combat's wallDamage; null leaves the existing wallDamage
	/// unchanged.
	/// </summary>
	public int? sharp = 2;

	public override string Name()
	{
		return "CONVEYOR\nLINE";
	}

	public override Spr Icon()
	{
		// A dir of zero or less shows the left icon.
		if (dir <= 0)
		{
			return Spr.icons_conveyor_left;
		}
		return Spr.icons_conveyor_right;
	}

	public override List<Tooltip> GetTooltips(State s, Combat c)
	{
		List<Tooltip> tooltips = new List<Tooltip>();
		tooltips.Add(new TTText(Loc.T("env.MConveyor.desc", "You are in a factory of some kind. Before the start of your turn, <c=drone>midrow objects</c> <c=keyword>move right {0}</c>. The walls are sharp- watch out!", dir)));
		return tooltips;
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

	public override List<CardAction> GetEnvironmentTurnActions(State s, Combat c)
	{
		return new List<CardAction>
		{
			new ADroneMove
			{
				dir = dir
			}
		};
	}

	public override BG BGOverride()
	{
		return new BGConveyor();
	}
}
