/*
 * Leaves for a ShipUpgrades route that is given the stored actions, produced through
 * Mutil.DeepCopy, as its action queue. The tooltips are those of all the stored actions combined.
 */
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore;

public class AShipUpgrades : CardAction
{
	public List<CardAction> actions = new List<CardAction>();

	public override Route? BeginWithRoute(G g, State s, Combat c)
	{
		return new ShipUpgrades
		{
			actionQueue = Mutil.DeepCopy(actions)
		};
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		return actions.SelectMany((CardAction a) => a.GetTooltips(s)).ToList();
	}
}
