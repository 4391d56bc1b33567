/// <summary>
/// Sets targetPlayer on the object c.stuff holds at key x; none, nothing.
/// </summary>
public class ADualDroneTargetPlayer : CardAction
{
	public int x;

	public override void Begin(G g, State s, Combat c)
	{
		this.timer = 0.0;
		if (c.stuff.TryGetValue(this.x, out StuffBase thing))
		{
			thing.targetPlayer = true;
		}
	}
}
