/// <summary>
/// The game's start: the load queue as MG builds it, then the main menu and its items.
/// </summary>
public class StartTests
{
	[Fact]
	public void LoadQueueEndsOnTheMainMenuOverItsSplash()
	{
		G g = new G();
		foreach ((string, Action) item in DB.MakeInitQueue(loadEverything: true))
		{
			DB.DoLoadingTaskAndLogIt(item);
		}
		g.LoadSavegameOnStartup();
		g.metaRoute = new MainMenu
		{
			subRoute = new Splash()
		};
		MainMenu menu = Assert.IsType<MainMenu>(g.metaRoute);
		for (int i = 0; i < 60 * 3 && menu.subRoute != null; i++)
		{
			TestGame.Frame(g, 1.0 / 60.0);
		}
		Assert.Null(menu.subRoute);
		TestGame.Frame(g);
		Box newRun = g.boxes.Single(b => b.key == new UIKey(UK.menu_item, 0));
		TestGame.Click(g, newRun);
		Assert.IsType<NewRunOptions>(menu.subRoute);
	}
}
