using System.Collections.Generic;
using System.Linq;

namespace CobaltCore;

public class AUpgradeCardRandom : CardAction
{
	public int count = 1;

	public Upgrade upgradePath;

	public override Route? BeginWithRoute(G g, State s, Combat c)
	{
		timer = 0.0;
		List<int> list = new List<int>();
		for (int i = 0; i < count; i++)
		{
			// Each pass picks another random unupgraded card that can take this path, so a deck
			// with too few eligible cards upgrades fewer than count.
			if (!(s.deck.Where((Card f) => f.upgrade == Upgrade.None && f.GetMeta().upgradesTo.Contains(upgradePath)).Shuffle(s.rngActions).FirstOrDefault() is Card card))
			{
				continue;
			}
			Card card2 = card;
			card2.upgrade = upgradePath;
			list.Add(card2.uuid);
		}
		// The reveal screen appears only when something was upgraded; otherwise the action returns
		// no route.
		if (list.Count > 0)
		{
			return new ShowCards
			{
				messageKey = "showcards.upgraded",
				cardIds = list.ToList()
			};
		}
		return null;
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> list = new List<Tooltip>();
		list.Add(new TTGlossary("action.upgradeCardRandom", upgradePath));
		return list;
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_upgradeCardRandom, 1, Colors.textMain);
	}
}
