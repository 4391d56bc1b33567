/// <summary>
/// Solar wind environment that queues a midrow move by dir on every environment turn, with the icon
/// and tooltip direction chosen by dir's sign.
/// </summary>
public class MSolarWind : FightModifier
{
	public int dir = 1;

	public override string Name()
	{
		return "SOLAR\nWIND";
	}

	public override Spr Icon()
	{
		if (dir <= 0)
		{
			return Spr.icons_solarwind_left;
		}
		return Spr.icons_solarwind_right;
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
		return new BGUnderwater();
	}

	public override List<Tooltip> GetTooltips(State s, Combat c)
	{
		List<Tooltip> tooltips = new List<Tooltip>();
		// The word comes from the sign and the count from Math.Abs, so -2 reads as left 2 and 0
		// reads as left 0.
		tooltips.Add(new TTText(Loc.T("env.MSolarWind.desc", "A thin plasma stream is pulling small objects in its wake. Before the start of your turn, <c=drone>midrow objects</c> <c=keyword>move {0} {1}</c>.", (dir > 0) ? Loc.T("env.MSolarWind.desc.right", "right") : Loc.T("env.MSolarWind.desc.left", "left"), "<c=boldPink>" + Math.Abs(dir) + "</c>")));
		return tooltips;
	}
}
