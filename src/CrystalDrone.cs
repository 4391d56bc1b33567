/*
 * Crystal drone that fires one 1-damage AAttack from its x whenever its actions are taken, toward
 * the player when targetPlayer is set, and counts as hostile only in that case.
 */
using System.Collections.Generic;

public class CrystalDrone : StuffBase
{
	public override bool IsHostile()
	{
		return this.targetPlayer;
	}

	public override void Render(G g, Vec v)
	{
		base.DrawWithHilight(g, Spr.drones_crystalDrone, v + this.GetOffset(g), flipY: this.targetPlayer);
	}

	private int AttackDamage()
	{
		return 1;
	}

	public override List<CardAction> GetActions(State s, Combat c)
	{
		return new List<CardAction>
		{
			new AAttack
			{
				fromDroneX = x,
				targetPlayer = this.targetPlayer,
				damage = this.AttackDamage()
			}
		};
	}

	public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> tooltips = new List<Tooltip>
		{
			new TTGlossary(base.MKGlossary("crystalDrone"), 1) { flipIconY = this.targetPlayer }
		};
		if (this.bubbleShield)
		{
			tooltips.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return tooltips;
	}

	public override Spr? GetIcon()
	{
		return Spr.icons_crystalDrone;
	}

	public override string GetDialogueTag()
	{
		return "crystalDrone";
	}
}
