/// <summary>
/// Sports arena environment: grants the player one ace at combat start, uses the sports background,
/// and describes scoring a goal on the left.
/// </summary>
public class MSports : FightModifier
{
	public override string Name()
	{
		return "SPORTS\nARENA";
	}

	public override Spr Icon()
	{
		return Spr.icons_sports;
	}

	public override List<CardAction> GetCombatStartActions(State s, Combat c)
	{
		return new List<CardAction>
		{
			new AStatus
			{
				status = Status.ace,
				statusAmount = 1,
				targetPlayer = true
			}
		};
	}

	public override BG BGOverride()
	{
		return new BGSports();
	}

	public override List<Tooltip> GetTooltips(State s, Combat c)
	{
		// These results are discarded; the description below looks up the left key again without a
		// default text.
		Loc.T("mSports.left", "left");
		Loc.T("mSports.right", "right");
		List<Tooltip> tooltips = new List<Tooltip>();
		tooltips.Add(new TTText(Loc.T("env.MSports.desc", "Sports! Score a goal on the {0} to win! The excitement of sports lets you start the fight with {1} <c=status>ACE</c>.", "<c=keyword>" + Loc.T("mSports.left") + "</c>", "1")));
		return tooltips;
	}
}
