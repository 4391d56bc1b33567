/*
 * Drone shown and tagged as a cannon drone, hostile exactly when aimed at the player and drawn
 * flipped in that case, with its own pool of names.
 */
using System.Collections.Generic;

public class JupiterDrone : StuffBase
{

    /// <summary>
    /// Returned by PossibleDroneNames; one entry here also appears in other drones' pools.
    /// </summary>
    public static List<string> droneNames = new List<string>
	{
		"io",
		"ganymede",
		"callisto",
		"europa",
		"jupejr",
        "isaacjr"
	};

    public override bool IsHostile()
	{
		return targetPlayer;
	}

	public override void Render(G g, Vec v)
	{
		DrawWithHilight(g, Spr.drones_jupiterDrone, v + GetOffset(g), flipY: targetPlayer);
	}

	public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> tooltips = new List<Tooltip>
		{
			new TTGlossary(MKGlossary("cannonDrone")) { flipIconY = targetPlayer }
		};
		if (bubbleShield)
		{
			tooltips.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return tooltips;
	}

	public override Spr? GetIcon()
	{
		return Spr.icons_cannonDrone;
	}

	public override string GetDialogueTag()
	{
		return "cannonDrone";
	}

	public override List<string> PossibleDroneNames()
	{
		return droneNames;
	}
}
