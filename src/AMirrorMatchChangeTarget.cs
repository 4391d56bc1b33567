/// <summary>
/// Test action for a mirror match: every midrow object turns to face the other side.
/// </summary>
public class AMirrorMatchChangeTarget : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		foreach (StuffBase thing in c.stuff.Values)
		{
			thing.targetPlayer = !thing.targetPlayer;
		}
	}
}
