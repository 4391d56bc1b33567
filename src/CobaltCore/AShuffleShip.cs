/*
 * Randomly reorders the part list of the player's or the opposing ship using the action random
 * source, and does nothing when that ship is null.
 */
using System.Linq;
using FSPRO;

namespace CobaltCore;

public class AShuffleShip : CardAction
{
	public bool targetPlayer;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship != null)
		{
			// A part's world column is ship.x plus its list index, so reordering the list moves
			// the parts.
			ship.parts = ship.parts.Shuffle(s.rngActions).ToList();
			Audio.Play(Event.Status_PowerUp);
		}
	}

	public override string GetUpgradeText(State s)
	{
		return Loc.T("action.AShuffleShip.GetUpgradeText", "Shuffle ship parts");
	}
}
