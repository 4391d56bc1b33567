/*
 * Stuns the opposing ship's part at one world column by clearing its intent. With no part, no
 * intent or an unstunnable part it changes nothing and only zeroes its timer.
 */
using FSPRO;

namespace CobaltCore;

public class AStunPart : CardAction
{
	public int worldX;

	public override void Begin(G g, State s, Combat c)
	{
		Part partAtWorldX = c.otherShip.GetPartAtWorldX(worldX);
		if (partAtWorldX != null && partAtWorldX.stunModifier == PStunMod.unstunnable)
		{
			timer = 0.0;
		}
		else if (partAtWorldX != null && partAtWorldX.intent != null)
		{
			Audio.Play(Event.Status_Stun);
			partAtWorldX.intent = null;
			// A charging octoMouth skin is swapped to its off version once stunned.
			if (partAtWorldX.skin == "octoMouthCharging")
			{
				partAtWorldX.skin = "octoMouthChargingOff";
			}
		}
		else
		{
			timer = 0.0;
		}
	}
}
