using FSPRO;

/// <summary>
/// The card reward screen: pick one of the offered cards (into the deck, or into the hand during a
/// fight), or skip it where allowed.
/// </summary>
public class CardReward : RewardScreen
{
	public List<Card> cards = new List<Card>();

	public bool inCombat;

	public override string Title() => Loc.T("cardReward.title", "Choose a card");

	public override string NoneText() => Loc.T("cardReward.none", "There are no cards to offer.");

	public override int RenderOffers(G g)
	{
		CardUtils.FanOut(cards, new Vec(G.screenSize.x / 2.0, 80.0), 66, 440.0, instant: true);
		for (int i = 0; i < cards.Count; i++)
		{
			cards[i].Render(g, null, key: new UIKey(UK.card, i), onMouseDown: this);
		}
		return cards.Count;
	}

	public override void OnMouseDown(G g, Box b)
	{
		if (b.key is UIKey { k: UK.card } key && key.v < cards.Count)
		{
			TakeCard(g, cards[key.v]);
		}
		else
		{
			base.OnMouseDown(g, b);
		}
	}

	public void TakeCard(G g, Card card)
	{
		State s = g.state;
		if (inCombat && s.route is Combat combat)
		{
			(combat.hand.Count < Combat.MAX_HAND ? combat.hand : combat.discard).Add(card);
		}
		else
		{
			s.deck.Add(card);
		}
		s.storyVars.cardsOwned.Add(card.Key());
		Audio.Play(Event.CardHandling);
		g.CloseRoute(this);
	}
}
