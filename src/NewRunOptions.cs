/// <summary>
/// The new run's choices: ship, crew and difficulty.
/// </summary>
public class NewRunOptions : Route
{
	public override void Render(G g)
	{
		throw new NotImplementedException("issue #6: the new run's choices of ship, crew and difficulty");
	}
}
