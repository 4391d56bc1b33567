/// <summary>
/// A ship flees the fight: it flies off and the fight ends (a fled enemy gives no reward).
/// </summary>
public class AEscape : CardAction
{
	public bool targetPlayer;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = targetPlayer ? s.ship : c.otherShip;
		if (ship.escapeTimer.HasValue)
		{
			timer = 0.0;
			return;
		}
		ship.escapeTimer = 0.0;
	}

	public override List<Tooltip> GetTooltips(State s) => new List<Tooltip> { new TTGlossary("action.escape") };
}
