/// <summary>
/// Turns one midrow object around: it now faces the other ship.
/// </summary>
public class ADroneFlipSingle : CardAction
{
	public StuffBase? thing;

	public override void Begin(G g, State s, Combat c)
	{
		if (thing == null)
		{
			timer = 0.0;
			return;
		}
		thing.targetPlayer = !thing.targetPlayer;
	}
}
