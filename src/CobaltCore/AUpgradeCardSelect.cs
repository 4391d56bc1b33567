/*
 * Zeroes its timer and opens a CardBrowse route in UpgradeCard mode, passing allowCancel through
 * to it.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AUpgradeCardSelect : CardAction
{
	public bool allowCancel;

	public override Route? BeginWithRoute(G g, State s, Combat c)
	{
		timer = 0.0;
		return new CardBrowse
		{
			mode = CardBrowse.Mode.UpgradeCard,
			allowCancel = allowCancel
		};
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary("action.upgradeCard")
		};
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_upgradeCard, 1, Colors.textMain);
	}
}
