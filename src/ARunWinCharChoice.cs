/// <summary>
/// The win's memory choice: the chosen crew member's memory unlock level goes up by one.
/// </summary>
public class ARunWinCharChoice : CardAction
{
	public Deck deck;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		s.storyVars.memoryUnlockLevel[deck] = s.storyVars.memoryUnlockLevel.GetValueOrDefault(deck) + 1;
	}
}
