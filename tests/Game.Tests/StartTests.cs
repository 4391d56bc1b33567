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

	/// <summary>
	/// The window itself (under Xvfb where there is no desktop): frames are stepped until the load
	/// queue ends, and the main menu shows over its splash.
	/// </summary>
	[Fact]
	public void WindowRunsTheLoadQueueThenShowsTheMainMenu()
	{
		using MG mg = new MG();
		try
		{
			mg.RunOneFrame();
			for (int i = 0; i < 100 && mg.loadingQueue != null; i++)
			{
				mg.RunOneFrame();
			}
			Assert.Null(mg.loadingQueue);
			G g = (G)typeof(MG).GetField("g", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.GetValue(mg)!;
			Assert.IsType<Splash>(Assert.IsType<MainMenu>(g.metaRoute).subRoute);
			Assert.NotNull(DB.GetTexture(Spr.parts_scaffolding));
		}
		finally
		{
			MG.inst = null;
		}
	}

	/// <summary>
	/// The song a screen asks for reaches the audio engine once it changes: the menu's, then a
	/// fight's from its enemy.
	/// </summary>
	[Fact]
	public void TheSongOfTheScreenShownGoesToTheAudioEngine()
	{
		Audio.inst = new Audio();
		try
		{
			(G g, Combat c) = TestGame.Fight(new WideCruiser());
			TestGame.Frame(g);
			Assert.StartsWith("Elite:", FMOD.Studio.music);
			g.metaRoute = new MainMenu();
			TestGame.Frame(g);
			Assert.StartsWith("Title:", FMOD.Studio.music);
		}
		finally
		{
			Audio.inst = null;
		}
	}
}
