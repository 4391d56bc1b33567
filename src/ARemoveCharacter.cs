/// <summary>
/// A crew member leaves: the character of the deck and that deck's cards.
/// </summary>
public class ARemoveCharacter : CardAction
{
	public Deck deck;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		s.characters.RemoveAll((Character ch) => ch.deckType == deck);
		s.deck.RemoveAll((Card card) => card.GetMeta().deck == deck);
	}
}
