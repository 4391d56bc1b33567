/*
 * Switches the route to a new Combat built by Combat.Make for the stored ai with getDemoMode set
 * to true; ChangeRoute receives a factory rather than a built route.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AStartCombat : CardAction
{
	public AI ai;

	public override void Begin(G g, State s, Combat c)
	{
		s.ChangeRoute(() => Combat.Make(s, ai, getDemoMode: true));
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary("action.startCombat")
		};
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_startCombat, 0, Colors.redd);
	}
}
