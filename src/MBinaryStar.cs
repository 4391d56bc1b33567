/// <summary>
/// Flips isGood on each environment turn, flares the binary-star background and queues a short
/// delay; on turn zero it also grants one energy. The icon and tooltip follow the current isGood.
/// </summary>
public class MBinaryStar : FightModifier
{
	public bool isGood = false;

	public override string Name()
	{
		return "BINARY\nSTAR";
	}

	public override Spr Icon()
	{
		if (!isGood)
		{
			return Spr.icons_env_binaryStarBad;
		}
		return Spr.icons_env_binaryStar;
	}

	public override List<CardAction> GetEnvironmentTurnActions(State s, Combat c)
	{
		// Starting from false, the first call sets it true, so turn zero is the good state and the
		// states alternate after that.
		isGood = !isGood;
		(c.bg as BGBinaryStar)?.FlareUp(isGood, c.turn != 0);
		List<CardAction> list = new List<CardAction>
		{
			new ADelay
			{
				timer = 0.8
			}
		};
		// Only turn zero gets the extra energy from this method.
		if (c.turn == 0)
		{
			list.Add(new AEnergy
			{
				changeAmount = 1,
				timer = 0.0
			});
		}
		return list;
	}

	public override List<Tooltip> GetTooltips(State s, Combat c)
	{
		return new List<Tooltip>
		{
			isGood ? new TTText(Loc.T("env.MBinaryStar.desc", "The local binary star is wreaking havoc on your ship's generator. <c=hull>Gain 1 more energy on odd turns, like this one.</c> <c=faint>Gain 1 less energy on even turns.</c>")) : new TTText(Loc.T("env.MBinaryStarBad.desc", "The local binary star is wreaking havoc on your ship's generator. <c=faint>Gain 1 more energy on odd turns.</c> <c=downside>Gain 1 less energy on even turns, like this one.</c>"))
		};
	}

	public override BG BGOverride()
	{
		return new BGBinaryStar();
	}
}
