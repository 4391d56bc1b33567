/// <summary>
/// Danger ahead: the screen shakes as the event turns hostile.
/// </summary>
public class ADanger : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		s.AddShake(1.0);
	}
}
