using FSPRO;

/// <summary>
/// A screen over the ship while changes to it run (heals, max hull): it runs its queued actions one
/// at a time, each after the one before has finished its timer, then waits for the player.
/// </summary>
public class ShipUpgrades : Route, OnMouseDown
{
	public List<CardAction> actionQueue = new List<CardAction>();

	public CardAction? current;

	public override bool GetShowCockpit() => false;

	public override void Render(G g)
	{
		State s = g.state;
		Combat c = (s.route as Combat) ?? Card.FakeCombat();
		RunActions(g, s, c);
		Draw.Fill(Colors.black.fadeAlpha(0.85));
		Draw.Text(Loc.T("shipUpgrades.title", "Ship upgrades"), G.screenSize.x / 2.0, 40.0, DB.stapler, Colors.textBold, null, null, null, TAlign.Center);
		s.ship.DrawShip(g, Vec.Zero, new Vec(G.screenSize.x / 2.0 - s.ship.parts.Count * 8.0, 90.0));
		Draw.Text(Loc.T("shipUpgrades.hull", "Hull {0}/{1}", s.ship.hull, s.ship.hullMax), G.screenSize.x / 2.0, 110.0, DB.stapler, Colors.hull, null, null, null, TAlign.Center);
		Draw.Text(Loc.T("shipUpgrades.shield", "Max shield {0}", s.ship.GetMaxShield()), G.screenSize.x / 2.0, 130.0, null, Colors.keyword, null, null, null, TAlign.Center);
		if (current == null && actionQueue.Count == 0)
		{
			SharedArt.ButtonText(g, new Vec(G.screenSize.x / 2.0 - 30.0, 200.0), new UIKey(UK.card_screen_button, 0), Loc.T("showcards.continue", "Continue"), onMouseDown: this, width: 60.0);
		}
	}

	/// <summary>
	/// Starts the next action once the one running has spent its timer.
	/// </summary>
	public void RunActions(G g, State s, Combat c)
	{
		if (current != null)
		{
			current.Update(g, s, c);
			if (current.timer > 0.0)
			{
				return;
			}
			current = null;
		}
		while (current == null && actionQueue.Count > 0)
		{
			CardAction action = actionQueue[0];
			actionQueue.RemoveAt(0);
			action.BeginOrRouteHelper(g, s, c);
			current = action;
		}
	}

	public void OnMouseDown(G g, Box b)
	{
		Audio.Play(Event.Click);
		g.CloseRoute(this);
	}
}
