/// <summary>
/// Lets the player pick a card to remove from the deck for good.
/// </summary>
public class ARemoveCard : CardAction
{
	public bool allowCancel;

	public override Route? BeginWithRoute(G g, State s, Combat c)
	{
		timer = 0.0;
		return new CardBrowse
		{
			mode = CardBrowse.Mode.RemoveCard,
			allowCancel = allowCancel
		};
	}

	public override List<Tooltip> GetTooltips(State s) => [new TTGlossary("action.removeCard")];
}
