using System.Runtime.CompilerServices;

// Input, the locale and the save folder are shared by every G: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the tests run it: no window (Draw draws nothing), the data loaded by the load queue
/// as MG runs it, and the saves in a folder of the test run's own.
/// </summary>
public static class TestGame
{
	[ModuleInitializer]
	internal static void Init()
	{
		FeatureFlags.OverrideSaveLocation = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		foreach ((string, Action) item in DB.MakeInitQueue(loadEverything: true))
		{
			item.Item2();
		}
	}

	/// <summary>
	/// A frame as MG draws it after loading.
	/// </summary>
	public static void Frame(G g, double dt = 1.0 / 60.0)
	{
		g.BetweenFramesQueue();
		g.Render(dt);
	}

	/// <summary>
	/// A left click at a point of the screen, in the next frame.
	/// </summary>
	public static void Click(G g, Box box)
	{
		Input.fakeClick = box.rect.Center();
		Frame(g);
	}
}
