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
		Draw.Text(Loc.T(messageKey, messageKey switch
		{
			"showcards.upgraded" => "Upgraded!",
			"showcards.duped" => "Duplicated!",
			_ => ""
		}), G.screenSize.x / 2.0, 30.0, DB.stapler, Colors.textBold, null, null, null, TAlign.Center);
		IEnumerable<Card> all = (s.route is Combat c) ? s.deck.Concat(c.hand).Concat(c.discard).Concat(c.exhausted) : s.deck;
		List<Card> cards = cardIds.Select((int id) => all.FirstOrDefault((Card card) => card.uuid == id)).OfType<Card>().ToList();
		double spacing = Math.Min(66.0, 440.0 / Math.Max(1, cards.Count));
		double x0 = G.screenSize.x / 2.0 - ((cards.Count - 1) * spacing + Card.SIZE.x) / 2.0;
		for (int i = 0; i < cards.Count; i++)
		{
			cards[i].Render(g, new Vec(x0 + i * spacing, 80.0), fake: true);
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
