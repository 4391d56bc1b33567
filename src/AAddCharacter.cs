/// <summary>
/// A crew member joins: the character of the deck, bringing its starter cards and artifacts.
/// </summary>
public class AAddCharacter : CardAction
{
	public Deck deck;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		if (s.characters.Any((Character ch) => ch.deckType == deck))
		{
			return;
		}
		s.characters.Add(new Character
		{
			type = deck.Key(),
			deckType = deck
		});
		if (StarterDeck.starterSets.TryGetValue(deck, out StarterDeck? starter))
		{
			foreach (Card card in starter.cards)
			{
				s.deck.Add(card.CopyWithNewId());
				s.storyVars.cardsOwned.Add(card.Key());
			}
			foreach (Artifact artifact in starter.artifacts)
			{
				s.artifacts.Add(Mutil.DeepCopy(artifact));
			}
		}
	}
}
