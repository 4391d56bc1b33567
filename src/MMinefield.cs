/// <summary>
/// Minefield environment: at combat start each column from -30 through 59 gets a space mine with
/// chance mineFillChance, unless already occupied; it queues no combat actions.
/// </summary>
public class MMinefield : FightModifier
{
	/// <summary>
	/// With 0.2, about 18 of the 90 columns get a mine on average.
	/// </summary>
	public double mineFillChance = 0.2;

	public override string Name()
	{
		return "MINE\nFIELD";
	}

	public override Spr Icon()
	{
		return Spr.icons_env_mines;
	}

	public override List<Tooltip> GetTooltips(State s, Combat c)
	{
		return new List<Tooltip>
		{
			new TTText(Loc.T("env.MMinefield.desc", "You are fighting in a minefield. Watch out!"))
		};
	}

	public override List<CardAction> GetCombatStartActions(State s, Combat c)
	{
		for (int i = -30; i < 60; i++)
		{
			if (s.rngAi.Next() < mineFillChance && !c.stuff.ContainsKey(i))
			{
				c.stuff.Add(i, new SpaceMine
				{
					x = i
				});
			}
		}
		return new List<CardAction>();
	}

	public override BG BGOverride()
	{
		return new BGMines();
	}
}
