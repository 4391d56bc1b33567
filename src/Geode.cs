/*
 * Asteroid-shard object that wiggles, draws with flips derived from its x, and when destroyed
 * first runs every artifact's asteroid-destroyed hook, then returns one status action.
 */
using System.Collections.Generic;

public class Geode : StuffBase
{
	public override Spr? GetIcon()
	{
		return Spr.icons_asteroidShard;
	}

	public override string GetDialogueTag()
	{
		return "asteroidShard";
	}

	public override double GetWiggleAmount()
	{
		return 1.0;
	}

	public override double GetWiggleRate()
	{
		return 1.0;
	}

	public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> tooltips = new List<Tooltip>
		{
			new TTGlossary(base.MKGlossary("asteroidShard"))
		};
		if (this.bubbleShield)
		{
			tooltips.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return tooltips;
	}

	public override void Render(G g, Vec v)
	{
		// Same flip rule as Asteroid.
		base.DrawWithHilight(g, Spr.drones_asteroidShard, v + this.GetOffset(g), Mutil.Rand(this.x + 0.1) > 0.5, Mutil.Rand(this.x + 0.2) > 0.5);
	}

	public override List<CardAction> GetActionsOnDestroyed(State s, Combat c, bool wasPlayer, int worldX)
	{
		foreach (Artifact artifact in s.EnumerateAllArtifacts())
		{
			artifact.OnAsteroidIsDestroyed(s, c, wasPlayer, worldX);
		}
		return new List<CardAction>
		{
			new AStatus
			{
				// The shard always goes to the player, whichever side destroyed it: one geode
				// gives +1 shard.
				targetPlayer = true,
				status = Status.shard,
				statusAmount = 1
			}
		};
	}
}
