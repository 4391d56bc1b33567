/// <summary>
/// A ship flees the fight: it flies off and the fight ends with no reward.
/// </summary>
public class AEscape : CardAction
{
	public bool targetPlayer;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = targetPlayer ? s.ship : c.otherShip;
		if (c == null || ship.escapeTimer.HasValue)
		{
			timer = 0.0;
			return;
		}
		ship.escapeTimer = 0.0;
		c.noReward = true;
	}

	public override List<Tooltip> GetTooltips(State s) => new List<Tooltip> { new TTGlossary("action.escape") };
}
