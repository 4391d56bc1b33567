/// <summary>
/// Adds count copies of the selected card, each with a new id, to the deck, then routes to a card
/// display listing the copies; with no card selected it returns no route.
/// </summary>
public class CardSelectDuplicate : CardAction
{
	public int count = 1;

	public override Route? BeginWithRoute(G g, State s, Combat c)
	{
		if (selectedCard != null)
		{
			List<int> list = new List<int>();
			// A count of zero or less adds nothing but still returns an empty display.
			for (int i = 0; i < count; i++)
			{
				Card card = selectedCard.CopyWithNewId();
				s.deck.Add(card);
				list.Add(card.uuid);
			}
			return new ShowCards
			{
				messageKey = "showcards.duped",
				cardIds = list
			};
		}
		return null;
	}

	public override string GetCardSelectText(State s)
	{
		if (count <= 1)
		{
			return Loc.T("action.CardSelectDuplicate.GetCardSelectText.single", "Select a card to duplicate.");
		}
		return Loc.T("action.CardSelectDuplicate.GetCardSelectText.multiple", "Select a card to duplicate {0} times.", count);
	}
}
