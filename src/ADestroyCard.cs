/// <summary>
/// Removes one card, by id, from wherever it is: the deck, or a fight's piles.
/// </summary>
public class ADestroyCard : CardAction
{
	public int uuid;

	public override void Begin(G g, State s, Combat c)
	{
		s.RemoveCardFromWhereverItIs(uuid);
	}
}
