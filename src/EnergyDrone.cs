/*
 * Energy drone that fires a zero-damage beam from its x carrying givesEnergy 1, at the player when
 * targetPlayer is set and at the enemy otherwise.
 */
using System.Collections.Generic;

public class EnergyDrone : StuffBase
{
    public static List<string> droneNames = new List<string>()
    {
        "sparky",
        "juice",
        "battery",
        "isaacjr"
    };

    public override void Render(G g, Vec v)
	{
		DrawWithHilight(g, Spr.drones_energyDrone, v + GetOffset(g), flipY: targetPlayer);
	}

	public override bool IsFriendly()
	{
		// Friendly exactly when aimed at the player, whereas the attack drones count as hostile in
		// that same case.
		return targetPlayer;
	}

	public override List<CardAction> GetActions(State s, Combat c)
	{
		return new List<CardAction>
		{
			new AAttack
			{
				// The beam deals no damage, so givesEnergy is its whole effect.
				isBeam = true,
				fromDroneX = x,
				targetPlayer = this.targetPlayer,
				damage = 0,
				givesEnergy = 1
			}
		};
	}

	public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> tooltips = new List<Tooltip>
		{
			new TTGlossary(MKGlossary("energyDrone")) { flipIconY = targetPlayer }
		};
		if (bubbleShield)
		{
			tooltips.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return tooltips;
	}

	public override Spr? GetIcon()
	{
		return Spr.icons_energyDrone;
	}

	public override string GetDialogueTag()
	{
		return "energyDrone";
	}

	public override List<string> PossibleDroneNames()
	{
		return droneNames;
	}
}
