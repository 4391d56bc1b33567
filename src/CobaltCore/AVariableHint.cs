/*
 * Does nothing when run beyond zeroing its timer, and only supplies an icon and a tooltip hint
 * describing either the hand or one or two statuses. Both check the hand form first, then the
 * status form. During combat the tooltip adds the player's current values.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AVariableHint : CardAction
{
	public bool hand;

	public int handAmount;

	public Status? status;

	public Status? secondStatus;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
	}

	public override Icon? GetIcon(State s)
	{
		// hand takes priority over status when both are set.
		if (hand)
		{
			return new Icon(Spr.icons_dest_hand, null, Colors.textMain);
		}
		Status? status = this.status;
		if (status.HasValue)
		{
			return new Icon
			{
				path = DB.statuses[status.GetValueOrDefault()].icon
			};
		}
		return null;
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		if (hand)
		{
			// Outside combat the alt text is used, without handAmount.
			return new List<Tooltip> { ((s.route is Combat) ? new TTGlossary("action.xHintHand.desc", handAmount) : new TTGlossary("action.xHintHand.desc.alt")) };
		}
		Status? status = this.status;
		if (status.HasValue)
		{
			// Arguments are the first status name in upper case, its current player value in
			// combat, then an optional second status name and its value in combat; each missing
			// part becomes an empty string.
			return new List<Tooltip>
			{
				new TTGlossary("action.xHint.desc", "<c=status>" + status.GetValueOrDefault().GetLocName().ToUpperInvariant() + "</c>", (s.route is Combat) ? $" </c>(<c=keyword>{s.ship.Get(status.Value)}</c>)" : "", secondStatus.HasValue ? (" </c>+ <c=status>" + secondStatus.GetValueOrDefault().GetLocName().ToUpperInvariant() + "</c>") : "", (secondStatus.HasValue && s.route is Combat) ? $" </c>(<c=keyword>{s.ship.Get(secondStatus.Value)}</c>)" : "")
			};
		}
		return new List<Tooltip>();
	}
}
