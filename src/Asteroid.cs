/*
 * Asteroid midrow object that wiggles, draws with flips derived from its x, shows its glossary
 * plus a bubble shield entry when shielded, and on destruction lets every artifact react while
 * returning no follow-up actions.
 */
using System.Collections.Generic;

public class Asteroid : StuffBase
{
	public override Spr? GetIcon()
	{
		return Spr.icons_asteroid;
	}

	public override string GetDialogueTag()
	{
		return "asteroid";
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
			new TTGlossary(base.MKGlossary("asteroid"))
		};
		if (this.bubbleShield)
		{
			tooltips.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return tooltips;
	}

	public override void Render(G g, Vec v)
	{
		// Both flip flags come from Mutil.Rand of x plus a small constant, each compared with 0.5.
		base.DrawWithHilight(g, Spr.drones_asteroid, v + this.GetOffset(g), Mutil.Rand(this.x + 0.1) > 0.5, Mutil.Rand(this.x + 0.2) > 0.5);
	}

	public override List<CardAction> GetActionsOnDestroyed(State s, Combat c, bool wasPlayer, int worldX)
	{
		foreach (Artifact artifact in s.EnumerateAllArtifacts())
		{
			artifact.OnAsteroidIsDestroyed(s, c, wasPlayer, worldX);
		}
		return null;
	}
}
