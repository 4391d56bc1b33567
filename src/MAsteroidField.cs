/// <summary>
/// Fight modifier that scatters asteroids across the midrow at combat start and swaps in an
/// asteroid background.
/// </summary>
public class MAsteroidField : FightModifier
{
	public double asteroidFillChance = 0.65;

	public override string Name()
	{
		return "ASTEROID\nFIELD";
	}

	public override Spr Icon()
	{
		return Spr.icons_env_asteroid;
	}

	public override List<Tooltip> GetTooltips(State s, Combat c)
	{
		return new List<Tooltip>
		{
			new TTText(Loc.T("env.MAsteroidField.desc", "You are fighting in an asteroid field."))
		};
	}

	public override List<CardAction> GetCombatStartActions(State s, Combat c)
	{
		// Each column from -30 through 59 gets an asteroid with chance asteroidFillChance,
		// skipping columns that already hold an object; no actions are queued.
		for (int i = -30; i < 60; i++)
		{
			if (s.rngAi.Next() < asteroidFillChance && !c.stuff.ContainsKey(i))
			{
				c.stuff.Add(i, new Asteroid
				{
					x = i
				});
			}
		}
		return new List<CardAction>();
	}

	public override BG BGOverride()
	{
		return new BGVanilla
		{
			midgroundArt = MidgroundArt.Asteroids,
			showPlanets = false
		};
	}
}
