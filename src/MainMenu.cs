/*
 * Draws the title menu and handles clicks. Each entry's id is used as its UIKey value and its
 * OnMouseDown case, and a screen the menu opens replaces it while subRoute is set.
 */
using Microsoft.Xna.Framework.Input;

/// <summary>
/// The first screen: new run, continue (while a run is in progress), logbook, quit. A screen it
/// opens shows as its subRoute until closed.
/// </summary>
public class MainMenu : Route, OnMouseDown
{
	public Route? subRoute;

	public override bool GetShowCockpit() => false;

	public override MusicState? GetMusic(G g) => subRoute?.GetMusic(g) ?? new MusicState
	{
		scene = Song.Title
	};

	public List<(int, string)> Items(G g)
	{
		List<(int, string)> list = new List<(int, string)>();
		// Continue is listed first only while a run is in progress; otherwise id 1 does not appear
		// and New Run is first.
		if (g.state.IsRunInProgress())
		{
			list.Add((1, Loc.T("mainMenu.continue", "Continue")));
		}
		list.Add((0, Loc.T("mainMenu.newRun", "New Run")));
		list.Add((2, Loc.T("mainMenu.logbook", "Logbook")));
		list.Add((3, Loc.T("mainMenu.quit", "Quit")));
		return list;
	}

	public override void Render(G g)
	{
		SharedArt.DrawEngineering(g);
		if (subRoute != null)
		{
			subRoute.Render(g);
			return;
		}
		List<(int, string)> list = Items(g);
		for (int i = 0; i < list.Count; i++)
		{
			// Entries are stacked 22 pixels apart starting at y 110, in list order.
			SharedArt.ButtonText(g, new Vec(190.0, 110 + i * 22), new UIKey(UK.menu_item, list[i].Item1), list[i].Item2, null, null, false, this, null, null, null, null, i == 0, false, false, false, null, null, null, null, 0, 100.0);
		}
		// Reached only when no subRoute is open, so Escape or B quits only from the menu itself.
		if (Input.GetKeyDown(Keys.Escape) || Input.GetGpDown(Btn.B))
		{
			Quit(g);
		}
	}

	public void OnMouseDown(G g, Box b)
	{
		Audio.Play(FSPRO.Event.Click);
		switch (b.key?.v)
		{
		case 0:
			subRoute = new NewRunOptions();
			break;
		case 1:
			g.metaRoute = null;
			break;
		case 2:
			subRoute = new LogBook();
			break;
		case 3:
			Quit(g);
			break;
		}
	}

	private static void Quit(G g)
	{
		// The state is saved before the game exits.
		g.state.Save();
		g.mg?.Exit();
	}
}
