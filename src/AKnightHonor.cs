/// <summary>
/// The answer to the knight's challenge, kept for the rest of the run.
/// </summary>
public class AKnightHonor : CardAction
{
	public bool acceptedADuel;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		s.storyVars.knightAcceptedADuel = acceptedADuel;
	}
}
