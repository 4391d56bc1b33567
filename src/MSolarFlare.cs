/// <summary>
/// Solar flare environment: every environment turn, including turn zero, it flares the background,
/// then queues a delay and one heat for the player and then for the enemy.
/// </summary>
public class MSolarFlare : FightModifier
{
	public override string Name()
	{
		return "SOLAR\nFLARE";
	}

	public override Spr Icon()
	{
		return Spr.icons_solar_flare;
	}

	public override List<Tooltip> GetTooltips(State s, Combat c)
	{
		return new List<Tooltip>
		{
			new TTText(Loc.T("env.MSolarFlare.desc", "Due to intense astronomical activity nearby, you and the enemy ship both <c=downside>gain 1 HEAT</c> before the start of your turn."))
		};
	}

	public override List<CardAction> GetEnvironmentTurnActions(State s, Combat c)
	{
		(c.bg as BGSupernova)?.FlareUp();
		return new List<CardAction>
		{
			new ADelay
			{
				timer = 0.8
			},
			new AStatus
			{
				status = Status.heat,
				statusAmount = 1,
				targetPlayer = true
			},
			new AStatus
			{
				status = Status.heat,
				statusAmount = 1,
				targetPlayer = false
			}
		};
	}

	public override BG BGOverride()
	{
		return new BGSupernova();
	}
}
