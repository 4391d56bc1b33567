using FSPRO;

/// <summary>
/// Adds a part to a ship at local column x (clamped to the ship's ends).
/// </summary>
public class AInsertPart : CardAction
{
	public Part part = new Part();

	public int x;

	public bool targetPlayer;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = targetPlayer ? s.ship : c.otherShip;
		ship.parts.Insert(Math.Clamp(x, 0, ship.parts.Count), part);
		Audio.Play(Event.TogglePart);
	}

	public override List<Tooltip> GetTooltips(State s) => new List<Tooltip> { new TTGlossary("part." + part.type.Key()) };
}
