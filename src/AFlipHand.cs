using FSPRO;

/// <summary>
/// Turns over every card in hand: flippable cards now move the other way, floppable cards run their
/// other half.
/// </summary>
public class AFlipHand : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		double delay = 0.0;
		foreach (Card card in c.hand)
		{
			card.flipped = !card.flipped;
			card.flipAnim = 1.0 + delay;
			delay += 0.1;
		}
		Audio.Play(Event.CardHandling);
	}

	public override List<Tooltip> GetTooltips(State s) => [new TTGlossary("action.flipHand")];
}
