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
	/// A new run (artemis, three crew) fighting ai as the map starts a fight, run on until the
	/// player may act.
	/// </summary>
	public static (G, Combat) Fight(AI ai, uint seed = 7, params Artifact[] artifacts)
	{
		G g = new G();
		g.state.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, seed);
		g.state.artifacts.AddRange(artifacts);
		g.state.ChangeRoute(() => Combat.Make(g.state, ai));
		Combat c = Assert.IsType<Combat>(g.state.route);
		Settle(g, c);
		return (g, c);
	}

	/// <summary>
	/// Runs frames until the player may act again or the fight is gone, reading through dialogue
	/// over the fight and closing any other screen over it.
	/// </summary>
	public static void Settle(G g, Combat c)
	{
		for (int i = 0; i < 3000 && g.state.route == c && !c.PlayerCanAct(g.state); i++)
		{
			Frame(g, 0.1);
			if (c.routeOverride is Dialogue)
			{
				Box? next = g.boxes.LastOrDefault(b => b.key?.k is UK.dialogue_choice or UK.dialogue_next);
				if (next != null)
				{
					Click(g, next);
				}
			}
			else if (c.routeOverride != null)
			{
				g.CloseRoute(c.routeOverride);
			}
		}
	}

	public static void EndTurn(G g, Combat c)
	{
		Click(g, new UIKey(UK.combat_endTurn));
		Settle(g, c);
	}

	/// <summary>
	/// A left click at a point of the screen, in the next frame.
	/// </summary>
	public static void Click(G g, Box box)
	{
		Input.fakeClick = box.rect.Center();
		Frame(g);
	}

	/// <summary>
	/// A click on the one box of this frame with the key.
	/// </summary>
	public static void Click(G g, UIKey key) => Click(g, g.boxes.Single(b => b.key == key));
}
