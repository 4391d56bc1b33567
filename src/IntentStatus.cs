/// <summary>
/// The part gives a status: to its own ship (targetSelf) or to the player's.
/// </summary>
public class IntentStatus : Intent
{
	public Status status;

	public int amount;

	public bool targetSelf;

	public override void Apply(State s, Combat c, Ship fromShip, int actualX)
	{
		// targetPlayer is true when the ship's side differs from targetSelf. An enemy with
		// targetSelf gets false and gives the status to itself; without targetSelf it gets true
		// and hits the player.
		c.Queue(new AStatus
		{
			status = status,
			statusAmount = amount,
			targetPlayer = fromShip.isPlayerShip == targetSelf,
			fromX = actualX - fromShip.x
		});
	}

	public override string GetSingleTooltip(State s, Combat c, Ship fromShip) => targetSelf ? "intent.statusSelf" : "intent.status";

	public override List<Tooltip>? GetTooltips(State s, Combat c, Ship fromShip) => [.. base.GetTooltips(s, c, fromShip)!, .. StatusMeta.GetTooltips(status, amount)];

	public override Spr? GetSprite(State s) => DB.statuses[status].icon;

	public override void GetOtherRenderStuff(State s, Vec v)
	{
		// Amounts given to the part's own ship use the main text colour, and amounts aimed at the
		// player are drawn in red.
		DrawNumber(DB.IntStringCache(amount), v, targetSelf ? Colors.textMain : Colors.redd);
	}
}
