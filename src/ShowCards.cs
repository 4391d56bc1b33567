/*
 * Shows the cards whose ids are in cardIds on a dimmed screen, under a title chosen by messageKey,
 * until Continue, Escape or Enter closes it. Cards are looked up again each frame from the run's
 * deck and, during a fight, from the fight's piles.
 */
using FSPRO;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Shows the player cards that just changed (upgraded, duplicated...) with a message, until they
/// go on.
/// </summary>
public class ShowCards : Route, OnMouseDown
{
	public List<int> cardIds = new List<int>();

	public string messageKey = "";

	public override bool GetShowCockpit() => false;

	public override void Render(G g)
	{
		State s = g.state;
		Draw.Fill(Colors.black.fadeAlpha(0.85));
		// messageKey is both the localization key and the selector for the fallback text, so any
		// other key falls back to an empty title.
		Draw.Text(Loc.T(messageKey, messageKey switch
		{
			"showcards.upgraded" => "Upgraded!",
			"showcards.duped" => "Duplicated!",
			_ => ""
		}), G.screenSize.x / 2.0, 30.0, DB.stapler, Colors.textBold, null, null, null, TAlign.Center);
		IEnumerable<Card> all = (s.route is Combat c) ? s.deck.Concat(c.hand).Concat(c.discard).Concat(c.exhausted) : s.deck;
		// FirstOrDefault gives null for an id found nowhere, and OfType drops it, so a missing
		// card is skipped rather than drawn.
		List<Card> cards = cardIds.Select((int id) => all.FirstOrDefault((Card card) => card.uuid == id)).OfType<Card>().ToList();
		CardUtils.FanOut(cards, new Vec(G.screenSize.x / 2.0, 80.0), 66, 400.0, instant: true);
		foreach (Card card in cards)
		{
			card.Render(g, null, fake: true);
		}
		SharedArt.ButtonText(g, new Vec(G.screenSize.x / 2.0 - 30.0, 200.0), new UIKey(UK.card_screen_button, 0), Loc.T("showcards.continue", "Continue"), onMouseDown: this, width: 60.0);
		if (Input.GetKeyDown(Keys.Escape) || Input.GetKeyDown(Keys.Enter))
		{
			g.CloseRoute(this);
		}
	}

	public void OnMouseDown(G g, Box b)
	{
		Audio.Play(Event.Click);
		g.CloseRoute(this);
	}
}
