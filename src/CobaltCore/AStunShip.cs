/*
 * Clears the intent of every part on the target ship that has one, except unstunnable parts, and
 * swaps a charging octoMouth skin to its off version. The stun sound plays only if at least one
 * part was stunned.
 */
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class AStunShip : CardAction
{
	public bool targetPlayer;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship == null)
		{
			return;
		}
		bool stunnedAny = false;
		foreach (Part part in ship.parts)
		{
			if (part.intent != null && part.stunModifier != PStunMod.unstunnable)
			{
				stunnedAny = true;
				part.intent = null;
				if (part.skin == "octoMouthCharging")
				{
					part.skin = "octoMouthChargingOff";
				}
			}
		}
		if (stunnedAny)
		{
			Audio.Play(Event.Status_Stun);
		}
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_stunShip, null, Colors.textMain);
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary("action.stunShip")
		};
	}
}
