/// <summary>
/// A pause in the action queue: waits its timer, plus time seconds.
/// </summary>
public class ADelay : CardAction
{
	public double time;

	public override void Begin(G g, State s, Combat c)
	{
		timer += time;
	}

	public override bool CanSkipTimerIfLastEvent() => false;
}
