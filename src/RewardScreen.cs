using FSPRO;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// A reward screen: a title over the dimmed game, the offers, and a skip button (or Escape) where
/// skipping is allowed or nothing is offered.
/// </summary>
public abstract class RewardScreen : Route, OnMouseDown
{
	public bool canSkip = true;

	public override bool GetShowCockpit() => false;

	public abstract string Title();

	public abstract string NoneText();

	/// <summary>
	/// Draws the offers and returns how many there are.
	/// </summary>
	public abstract int RenderOffers(G g);

	public virtual double SkipY() => 200.0;

	public override void Render(G g)
	{
		Draw.Fill(Colors.black.fadeAlpha(0.85));
		Draw.Text(Title(), G.screenSize.x / 2.0, 30.0, DB.stapler, Colors.textBold, null, null, null, TAlign.Center);
		int count = RenderOffers(g);
		if (count == 0)
		{
			Draw.Text(NoneText(), G.screenSize.x / 2.0, 110.0, null, Colors.textFaint, null, null, null, TAlign.Center);
		}
		if (canSkip || count == 0)
		{
			SharedArt.ButtonText(g, new Vec(G.screenSize.x / 2.0 - 30.0, SkipY()), new UIKey(UK.card_screen_button, 0), Loc.T("cardReward.skip", "Skip"), onMouseDown: this, width: 60.0);
			if (Input.GetKeyDown(Keys.Escape))
			{
				g.CloseRoute(this);
			}
		}
	}

	public virtual void OnMouseDown(G g, Box b)
	{
		if (b.key is UIKey { k: UK.card_screen_button })
		{
			Audio.Play(Event.Click);
			g.CloseRoute(this);
		}
	}
}
