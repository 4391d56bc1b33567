/// <summary>
/// Ion storm environment: from turn one on, each environment turn flares the background and queues
/// a delay, then the loss of shieldSapAmount shield, first for the player and then for the enemy.
/// </summary>
public class MIonStorm : FightModifier
{
	/// <summary>
	/// Static, so a change affects every instance and the tooltip text.
	/// </summary>
	public static int shieldSapAmount = 2;

	public override string Name()
	{
		return "ION\nSTORM";
	}

	public override Spr Icon()
	{
		return Spr.icons_ionStorm;
	}

	public override List<Tooltip> GetTooltips(State s, Combat c)
	{
		List<Tooltip> tooltips = new List<Tooltip>();
		tooltips.Add(new TTText(Loc.T("env.MIonStorm.desc", "The local nebula is sapping your shields. At the start of your turn, both you and the enemy lose {0} <c=status>SHIELD</c>.", "<c=keyword>" + shieldSapAmount + "</c>")));
		return tooltips;
	}

	public override List<CardAction> GetEnvironmentTurnActions(State s, Combat c)
	{
		// Turn zero gets no flare and no shield loss.
		if (c.turn == 0)
		{
			return new List<CardAction>();
		}
		(c.bg as BGIonStorm)?.FlareUp();
		return new List<CardAction>
		{
			new ADelay
			{
				timer = 0.8
			},
			new AStatus
			{
				targetPlayer = true,
				status = Status.shield,
				statusAmount = -shieldSapAmount
			},
			new AStatus
			{
				targetPlayer = false,
				status = Status.shield,
				statusAmount = -shieldSapAmount
			}
		};
	}

	public override BG BGOverride()
	{
		return new BGIonStorm();
	}
}
