using FSPRO;

/// <summary>
/// Raises (or lowers) a ship's max hull; a lower max also lowers the hull to it.
/// </summary>
public class AHullMax : CardAction
{
	public int amount;

	public bool targetPlayer;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = targetPlayer ? s.ship : c.otherShip;
		ship.hullMax = Math.Max(1, ship.hullMax + amount);
		ship.hull = Math.Min(ship.hull, ship.hullMax);
		ship.pendingMaxHullParticles += 20.0;
		Audio.Play(amount >= 0 ? Event.Status_PowerUp : Event.Status_PowerDown);
	}

	public override List<Tooltip> GetTooltips(State s) => new List<Tooltip> { new TTGlossary(amount >= 0 ? "action.hullMax" : "action.hullMaxNegative", Math.Abs(amount)) };
}
