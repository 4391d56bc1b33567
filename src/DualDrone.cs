/*
 * Dual drone that is always hostile and hits both ships in one volley: a fast 1-damage shot at the
 * enemy, then ADualDroneTargetPlayer turns it toward the player, then a 1-damage shot at the
 * player.
 */
using System.Collections.Generic;

public class DualDrone : StuffBase
{
	public override bool IsHostile()
	{
		return true;
	}

	public override void Render(G g, Vec v)
	{
		base.DrawWithHilight(g, Spr.drones_dualDrone, v + this.GetOffset(g), flipY: false);
	}

	private int AttackDamage()
	{
		return 1;
	}

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// Reset first so each volley starts facing the enemy; the drone stays player-facing after
		// a volley until this runs again.
		this.targetPlayer = false;
		return new List<CardAction>
		{
			new AAttack
			{
				fromDroneX = x,
				targetPlayer = false,
				damage = this.AttackDamage(),
				fast = true
			},
			new ADualDroneTargetPlayer
			{
				x = x
			},
			new AAttack
			{
				fromDroneX = x,
				targetPlayer = true,
				damage = this.AttackDamage()
			}
		};
	}

	public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> tooltips = new List<Tooltip>();
		tooltips.Add(new TTGlossary(base.MKGlossary("dualDrone"), "<c=damage>" + this.AttackDamage() + "</c>") { flipIconY = this.targetPlayer });
		if (this.bubbleShield)
		{
			tooltips.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return tooltips;
	}

	public override Spr? GetIcon()
	{
		return Spr.icons_dualDrone;
	}

	public override string GetDialogueTag()
	{
		return "dualDrone";
	}
}
