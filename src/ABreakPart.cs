using FSPRO;

/// <summary>
/// A breakable part that was hit breaks: it becomes an empty slot and loses its intent.
/// </summary>
public class ABreakPart : CardAction
{
	public bool targetPlayer;

	public int uuid;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = targetPlayer ? s.ship : c.otherShip;
		Part? part = ship.parts.Find((Part p) => p.uuid == uuid);
		if (part == null)
		{
			timer = 0.0;
			return;
		}
		part.type = PType.empty;
		part.skin = null;
		part.intent = null;
		ship.shake += 1.0;
		Audio.Play(Event.Hits_DroneCollision);
	}
}
