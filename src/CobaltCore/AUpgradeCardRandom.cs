/*
 * Upgrades up to count randomly chosen unupgraded deck cards along upgradePath, then opens a
 * ShowCards route listing them, or returns no route when no card qualified.
 */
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
		List<int> upgradedIds = new List<int>();
		for (int i = 0; i < count; i++)
		{
			// Each pass re-filters the deck, so a card upgraded on an earlier pass is no longer
			// eligible; a pass that finds no eligible card is skipped.
			if (!(s.deck.Where((Card f) => f.upgrade == Upgrade.None && f.GetMeta().upgradesTo.Contains(upgradePath)).Shuffle(s.rngActions).FirstOrDefault() is Card card))
			{
				continue;
			}
			card.upgrade = upgradePath;
			upgradedIds.Add(card.uuid);
		}
		if (upgradedIds.Count > 0)
		{
			return new ShowCards
			{
				messageKey = "showcards.upgraded",
				cardIds = upgradedIds.ToList()
			};
		}
		return null;
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> tooltips = new List<Tooltip>();
		tooltips.Add(new TTGlossary("action.upgradeCardRandom", upgradePath));
		return tooltips;
	}

	public override Icon? GetIcon(State s)
	{
		// The icon always shows 1, whatever count is.
		return new Icon(Spr.icons_upgradeCardRandom, 1, Colors.textMain);
	}
}
