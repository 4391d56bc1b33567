using FSPRO;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// The card reward screen: pick one of the offered cards (into the deck, or into the hand during a
/// fight), or skip it where allowed.
/// </summary>
public class CardReward : Route, OnMouseDown
{
	public List<Card> cards = new List<Card>();

	public bool canSkip = true;

	public bool inCombat;

	public override bool GetShowCockpit() => false;

	public override void Render(G g)
	{
		Draw.Fill(Colors.black.fadeAlpha(0.85));
		Draw.Text(Loc.T("cardReward.title", "Choose a card"), G.screenSize.x / 2.0, 30.0, DB.stapler, Colors.textBold, null, null, null, TAlign.Center);
		if (cards.Count == 0)
		{
			Draw.Text(Loc.T("cardReward.none", "There are no cards to offer."), G.screenSize.x / 2.0, 110.0, null, Colors.textFaint, null, null, null, TAlign.Center);
		}
		CardUtils.FanOut(cards, new Vec(G.screenSize.x / 2.0, 80.0), 66, 440.0, instant: true);
		for (int i = 0; i < cards.Count; i++)
		{
			cards[i].Render(g, null, key: new UIKey(UK.card, i), onMouseDown: this);
		}
		if (canSkip || cards.Count == 0)
		{
			SharedArt.ButtonText(g, new Vec(G.screenSize.x / 2.0 - 30.0, 200.0), new UIKey(UK.card_screen_button, 0), Loc.T("cardReward.skip", "Skip"), onMouseDown: this, width: 60.0);
			if (Input.GetKeyDown(Keys.Escape))
			{
				g.CloseRoute(this);
			}
		}
	}

	public void OnMouseDown(G g, Box b)
	{
		if (b.key is UIKey { k: UK.card } key && key.v < cards.Count)
		{
			TakeCard(g, cards[key.v]);
		}
		else if (b.key is UIKey { k: UK.card_screen_button })
		{
			Audio.Play(Event.Click);
			g.CloseRoute(this);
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
