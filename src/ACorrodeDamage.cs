using FSPRO;

/// <summary>
/// A ship's corrode eats its hull at its turn's end, one point per stack.
/// </summary>
public class ACorrodeDamage : CardAction
{
	public bool targetPlayer;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = targetPlayer ? s.ship : c.otherShip;
		int amount = ship.Get(Status.corrode);
		if (amount <= 0)
		{
			timer = 0.0;
			return;
		}
		ship.DirectHullDamage(s, c, amount);
		ship.shake += 1.0;
		Audio.Play(Event.Status_CorrodeHurt);
	}

	public override List<Tooltip> GetTooltips(State s) => new List<Tooltip> { new TTGlossary("status.corrode", "1") };
}
