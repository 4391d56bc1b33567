/*
 * Reorders the combat hand with the state's shuffle random source, then staggers each card's flip
 * animation so the cards turn over one after another.
 */
using System.Collections.Generic;
using System.Linq;
using FSPRO;

namespace CobaltCore;

public class AShuffleHand : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		c.hand = c.hand.Shuffle(g.state.rngShuffle).ToList();
		double flipDelay = 0.0;
		foreach (Card card in c.hand)
		{
			// The first card gets 1.0, the next 1.15, then 1.3, and so on.
			card.flipAnim = 1.0 + flipDelay;
			flipDelay += 0.15;
		}
		Audio.Play(Event.CardHandling);
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary("action.shuffleHand")
		};
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_shuffleHand, null, Colors.textMain);
	}
}
