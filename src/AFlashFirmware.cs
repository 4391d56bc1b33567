using FSPRO;

/// <summary>
/// Rewrites the hand: every card in hand that can still be upgraded is swapped for a temporary
/// copy with a random one of its upgrades; the original goes to the discard pile.
/// </summary>
public class AFlashFirmware : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		for (int i = 0; i < c.hand.Count; i++)
		{
			Card card = c.hand[i];
			if (!card.IsUpgradable())
			{
				continue;
			}
			Card copy = card.CopyWithNewId();
			copy.upgrade = card.GetMeta().upgradesTo.Random(s.rngActions);
			copy.temporaryOverride = true;
			copy.pos = card.pos;
			copy.flipAnim = 1.0;
			c.hand[i] = copy;
			c.discard.Add(card);
		}
		Audio.Play(Event.CardHandling);
	}

	public override List<Tooltip> GetTooltips(State s) => [new TTGlossary("action.flashFirmware")];
}
