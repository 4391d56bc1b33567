/*
 * Attack drone that fires one AAttack from its own x whenever its actions are taken, aimed at the
 * player when targetPlayer is set and at the enemy otherwise. The upgraded flag switches sprite,
 * icon, dialogue tag and glossary entry to the Mk2 versions and raises damage from 1 to 2, with
 * AttackDamage feeding the same number to both the attack and the tooltip text.
 */
using System.Collections.Generic;

public class AttackDrone : StuffBase
{
	/// <summary>
	/// Name pool returned by PossibleDroneNames.
	/// </summary>
	public static List<string> droneNames = new List<string>
	{
		"jeff",
		"gary",
		"isaacjr",
		"morton",
		"iggy",
		"lemmy",
		"larry",
		"ludwig",
		"wendy",
		"roy",
		"lumpy",
		"itchy",
		"stinky",
		"cheebo",
		"king",
		"scoobert",
		"chosenone",
		"namelessone",
		"numberone"
	};

	public bool upgraded;

	public override bool IsHostile()
	{
		// Counts as hostile exactly when aimed at the player.
		return this.targetPlayer;
	}

	public override void Render(G g, Vec v)
	{
		base.DrawWithHilight(g, (this.upgraded ? Spr.drones_attackDrone_2 : Spr.drones_attackDrone), v + this.GetOffset(g), flipY: this.targetPlayer);
	}

	private int AttackDamage()
	{
		if (!this.upgraded)
		{
			return 1;
		}
		return 2;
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
		List<Tooltip> tooltips = new List<Tooltip>();
		if (this.upgraded)
		{
			// Damage is shown inside a damage color tag, e.g. 2 for an upgraded drone.
			tooltips.Add(new TTGlossary(base.MKGlossary("attackDroneMk2"), "<c=damage>" + this.AttackDamage() + "</c>") { flipIconY = this.targetPlayer });
		}
		else
		{
			tooltips.Add(new TTGlossary(base.MKGlossary("drone"), "<c=damage>" + this.AttackDamage() + "</c>") { flipIconY = this.targetPlayer });
		}
		if (this.bubbleShield)
		{
			tooltips.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return tooltips;
	}

	public override Spr? GetIcon()
	{
		if (!this.upgraded)
		{
			return Spr.icons_drone;
		}
		return Spr.icons_attackDrone2;
	}

	public override string GetDialogueTag()
	{
		if (!this.upgraded)
		{
			return "attackDrone";
		}
		return "attackDroneMk2";
	}

	public override List<string> PossibleDroneNames()
	{
		return AttackDrone.droneNames;
	}
}
