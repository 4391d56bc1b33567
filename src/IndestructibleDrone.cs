/*
 * Invincible drone whose glossary icon flips with targetPlayer, while Render always draws its
 * sprite unflipped.
 */
using System.Collections.Generic;

public class IndestructibleDrone : StuffBase
{
	public override bool Invincible()
	{
		return true;
	}

	public override Spr? GetIcon()
	{
		return Spr.icons_indestructibleDrone;
	}

	public override string GetDialogueTag()
	{
		return "indestructibleDrone";
	}

	public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> tooltips = new List<Tooltip>
		{
			new TTGlossary(base.MKGlossary("indestructibleDrone"))
			{
				flipIconY = this.targetPlayer
			}
		};
		// A shielded drone adds the bubble shield entry after its own glossary entry.
		if (this.bubbleShield)
		{
			tooltips.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return tooltips;
	}

	public override void Render(G g, Vec v)
	{
		base.DrawWithHilight(g, Spr.drones_indestructibleDrone, v + this.GetOffset(g));
	}
}
