/*
 * Covers the end of a run: defeats and wins recorded in bigStats under a combo key, reading that
 * key back, the special death leading into the finale, and the demo's single zone. Checks start
 * runs with StartRun and force outcomes by writing hull, phase, currentNode or route. RunUntil
 * then advances frames until a route or a condition is reached, failing after 3000 frames. Results
 * are read back from bigStats, storyVars, the characters list and the save.
 */
using CobaltCore;

/// <summary>
/// The run's end: a defeat or the finale's win counted in bigStats by crew, the alternate death
/// leading into the finale, and the win's memory choice.
/// </summary>
public class EndTests
{
	/// <summary>
	/// The crew is deliberately out of order, since combo keys sort decks and must ignore the order
	/// given.
	/// </summary>
	private static readonly List<Deck> Crew = new List<Deck> { Deck.peri, Deck.dizzy, Deck.riggs };

	/// <summary>
	/// Runs up to 3000 frames of dt seconds and then asserts the condition, so a stall fails here
	/// instead of looping forever.
	/// </summary>
	private static void RunUntil(G g, Func<bool> done, double dt = 0.1)
	{
		for (int i = 0; i < 3000 && !done(); i++)
		{
			TestGame.Frame(g, dt);
		}
		Assert.True(done());
	}

	[Fact]
	public void ADefeatIsCountedForItsCrewAndKeptInTheSave()
	{
		G g = new G();
		string key = BigStats.MakeComboKey("artemis", Crew);
		for (int run = 1; run <= 2; run++)
		{
			g.state.StartRun("artemis", Crew, 2, 11);
			g.state.ChangeRoute(() => Combat.Make(g.state, new SimpleMissiler()));
			// With no meta route showing, frames advance the run itself.
			g.metaRoute = null;
			TestGame.Frame(g);
			g.state.ship.hull = 0;
			RunUntil(g, () => g.metaRoute is MainMenu);
			Assert.False(g.state.IsRunInProgress());
			Assert.Equal(run, g.state.bigStats.combos[key].runs);
		}
		Assert.Equal(0, g.state.bigStats.combos[key].wins);
		Assert.Null(g.state.bigStats.combos[key].maxDifficultyWin);
		// Loading the save back shows the defeat stored 2 runs and no route in progress.
		State saved = State.Load();
		Assert.Equal(2, saved.bigStats.combos[key].runs);
		Assert.Null(saved.route);
	}

	[Fact]
	public void WinsKeepTheHighestDifficultyAndKeysIgnoreCrewOrder()
	{
		BigStats stats = new BigStats();
		// Three runs, two won at difficulties 2 and 1 and a loss at 3, give runs 3, wins 2 and a
		// highest won difficulty of 2; the loss at 3 doesn't count.
		foreach ((int difficulty, bool won) in new[] { (2, true), (1, true), (3, false) })
		{
			stats.RecordRun(new RunSummary { ship = "ares", decks = [Deck.riggs, Deck.peri, Deck.dizzy], difficulty = difficulty, won = won });
		}
		ComboStats combo = Assert.Single(stats.combos).Value;
		Assert.Equal((3, 2, 2), (combo.runs, combo.wins, combo.maxDifficultyWin));
		Assert.Equal(BigStats.MakeComboKey("ares", Crew), stats.combos.Keys.Single());
		Assert.Equal(BigStats.MakeComboKeyJustChars(["riggs", "dizzy", "peri"]), BigStats.MakeComboKeyJustChars(["peri", "riggs", "dizzy"]));
		(string ship, Deck[] decks) = BigStats.ParseComboKey(stats.combos.Keys.Single()).Value;
		Assert.Equal("ares", ship);
		// ParseComboKey returns the decks in sorted order.
		Assert.Equal(Crew.Order(), decks);
		Assert.Equal(string.Join(",", decks), BigStats.MakeComboKeyJustChars(Crew.Select(d => d.Key())));
		// A key with no ship or crew, or one naming an unknown deck, parses to null.
		Assert.Null(BigStats.ParseComboKey("no ship or crew"));
		Assert.Null(BigStats.ParseComboKey("ares:dizzy,nobody"));
	}

	[Fact]
	public void TheCobaltsDeathShowsItsExplosionThenLeadsToTheFinaleWhoseWinRaisesAMemoryAndCountsTheWin()
	{
		G g = new G();
		State s = g.state;
		s.StartRun("artemis", Crew, 1, 5);
		s.storyVars.memoryUnlockLevel[Deck.dizzy] = 1;
		TheCobaltV2 cobalt = new TheCobaltV2();
		s.ChangeRoute(() => Combat.Make(s, cobalt));
		TestGame.Frame(g);
		Combat fight = (Combat)s.route;
		// Phase 2 together with 0 hull sets off the special explosion instead of a plain win.
		cobalt.phase = 2;
		fight.otherShip.hull = 0;
		RunUntil(g, () => cobalt.specialExplosion > 0.5);
		// The explosion shakes the screen and flashes with more red than blue.
		Assert.True(s.shake > 1.0 && s.flash.r > s.flash.b);
		// After the swap the invisible stand-in slides to its column 20 to the player's left; the
		// player's new ship stays in view.
		RunUntil(g, () => s.ship.ai is TheCobaltV2 && fight.otherShip.xLerped == fight.otherShip.x);
		Assert.Equal(s.ship.parts.Count, g.boxes.Count(b => b.key is { k: UK.part, str: "player" } && b.rect.x >= 0.0 && b.rect.x + b.rect.w <= G.screenSize.x));
		// The alternate death: the swap into its ship, then the finale zone's map.
		RunUntil(g, () => s.route is MapRoute);
		MapFinale finale = Assert.IsType<MapFinale>(s.map);
		Assert.Equal(Crew, finale.run.decks);
		// Only one colorless character is left for the finale.
		Assert.Equal(Deck.colorless, Assert.Single(s.characters).deckType);
		TestGame.Frame(g);
		// Clicks the finale map's first node.
		TestGame.Click(g, g.boxes.Single(b => b.key == new UIKey(UK.map_node, 0)));
		RunUntil(g, () => s.route is Combat { otherShip.ai: FinaleFrienemy });
		Combat last = (Combat)s.route;
		// The one card the alternate death leaves wins the finale.
		RunUntil(g, () => last.PlayerCanAct(s));
		Assert.True(last.TryPlayCard(s, Assert.IsType<EphemeralCannon>(Assert.Single(last.hand))));
		RunUntil(g, () => s.route is Dialogue d && d.CurrentChoices(g) != null, 0.25);
		Dialogue win = (Dialogue)s.route;
		// The index of the ".runWin_dizzy" choice is the one that raises dizzy's memory level from
		// 1 to 2.
		int choice = win.CurrentChoices(g).FindIndex(c => c.key == ".runWin_dizzy");
		TestGame.Frame(g);
		TestGame.Click(g, g.boxes.Single(b => b.key == new UIKey(UK.dialogue_choice, choice)));
		RunUntil(g, () => g.metaRoute is MainMenu, 0.25);
		Assert.Equal(2, s.storyVars.memoryUnlockLevel[Deck.dizzy]);
		Assert.Equal(1, s.storyVars.winCount);
		// After the win the crew is back in the characters list, in the order given.
		Assert.Equal(Crew, s.characters.Select(c => c.deckType.Value));
		ComboStats won = s.bigStats.combos[BigStats.MakeComboKey("artemis", Crew)];
		Assert.Equal((1, 1, 1), (won.runs, won.wins, won.maxDifficultyWin));
		Assert.False(s.IsRunInProgress());
	}

	[Fact]
	public void TheDemosOneZoneOpensItsEventsWithTheForestBanditAndEndsInTheDemoEndingAndBackAtTheMenu()
	{
		G g = new G();
		State s = g.state;
		// The demo flag is cleared again in finally, even if StartRun throws, so it doesn't reach
		// other checks.
		FeatureFlags.Demo = DemoMode.Standard;
		try
		{
			s.StartRun("artemis", Crew, 0, 8);
		}
		finally
		{
			FeatureFlags.Demo = null;
		}
		MapDemo demo = Assert.IsType<MapDemo>(s.map);
		MapRoute map = new MapRoute();
		s.route = map;
		// Picks the first event node past row 0, then makes the current node one that leads to it,
		// so Travel moves along a real path.
		int ev = demo.nodes.FindIndex(n => n.ai == null && n.row > 0);
		demo.currentNode = demo.nodes.FindIndex(n => n.next.Contains(ev));
		map.Travel(g, ev);
		Assert.Equal("ForestDemo", Assert.IsType<Dialogue>(s.route).key);
		RunUntil(g, () => s.route is Dialogue d && d.CurrentChoices(g) != null, 0.25);
		TestGame.Frame(g);
		TestGame.Click(g, new UIKey(UK.dialogue_choice, 0));
		TestGame.Frame(g);
		Assert.IsType<ForestBandit>(Assert.IsType<Combat>(s.route).otherShip.ai);
		// Once the forest event has run, GetEventNode no longer returns it.
		Assert.NotEqual(".forestDemo", demo.GetEventNode(s));
		// Jumping to the last node and opening the map is enough to reach DemoEnding.
		demo.currentNode = demo.nodes.Count - 1;
		s.route = new MapRoute();
		RunUntil(g, () => s.route is DemoEnding);
		TestGame.Frame(g);
		TestGame.Click(g, g.boxes.Single(b => b.key == UK.demoEnding_continue));
		Assert.IsType<MainMenu>(g.metaRoute);
		Assert.Equal(1, s.bigStats.combos[BigStats.MakeComboKey("artemis", Crew)].runs);
	}
}
