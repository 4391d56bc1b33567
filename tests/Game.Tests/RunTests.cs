/*
 * Drives runs the way a player would, through the main menu with clicks or pad buttons, and also
 * through State and MapRoute calls directly. The tests cover the new-run screen and the state a
 * start leaves, the boot sequence, seeded maps, zone enemies and bosses, difficulty flags, and
 * travel to the next zone. Frame loops are capped by a count, so a stuck screen fails the assert
 * after the loop instead of hanging.
 */
using System.Reflection;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// A new run from the main menu, its zone maps and travel between their nodes.
/// </summary>
public class RunTests
{
	/// <summary>
	/// A click, then a frame with the button up, so the next click is a new press.
	/// </summary>
	private static void Click(G g, UIKey key)
	{
		TestGame.Click(g, key);
		TestGame.Frame(g);
	}

	[Fact]
	public void NewRunFromMenuReachesFirstMapAndTravelsToANode()
	{
		G g = new G();
		MainMenu menu = new MainMenu();
		g.metaRoute = menu;
		TestGame.Frame(g);
		Click(g, new UIKey(UK.menu_item, 0));
		NewRunOptions options = Assert.IsType<NewRunOptions>(menu.subRoute);
		TestGame.Frame(g);
		// Start has no mouse-down handler while no crew is picked.
		Assert.Null(g.boxes.Single(b => b.key == new UIKey(UK.newRun_start)).onMouseDown);
		List<Deck> unlocked = g.state.storyVars.GetUnlockedChars();
		// Four characters are clicked but only the first three join, so the crew stops at three.
		foreach (Deck d in unlocked.Take(4))
		{
			Click(g, new UIKey(UK.newRun_char, (int)d));
		}
		Assert.Equal(unlocked.Take(3), options.crew);
		Click(g, new UIKey(UK.newRun_ship, 1));
		Click(g, new UIKey(UK.newRun_difficulty, 2));
		Click(g, UK.newRun_start);
		Assert.Null(g.metaRoute);
		// The boot sequence, tested on its own, is left at once.
		g.CloseRoute(g.state.route!);
		Assert.IsType<ZoneIntro>(g.state.route);
		Assert.Equal(StarterShip.ships.Keys.ElementAt(1), g.state.ship.key);
		Assert.Equal(2, g.state.GetDifficulty());
		Assert.Equal(unlocked.Take(3), g.state.characters.Select(c => c.deckType!.Value));
		// The deck holds the ship's starter cards plus each crew member's starter set.
		int starterCards = StarterShip.ships[g.state.ship.key].cards.Count + unlocked.Take(3).Sum(d => StarterDeck.starterSets[d].cards.Count);
		Assert.Equal(starterCards, g.state.deck.Count);
		Assert.IsType<MapFirst>(g.state.map);
		// Up to 40 frames of 0.25 s, 10 s in all, for the zone intro to hand over to the map.
		for (int i = 0; i < 40 && g.state.route is ZoneIntro; i++)
		{
			TestGame.Frame(g, 0.25);
		}
		Assert.IsType<MapRoute>(g.state.route);
		TestGame.Frame(g);
		int target = g.state.map.GetReachableNodes()[0];
		Click(g, new UIKey(UK.map_node, target));
		Assert.Equal(target, g.state.map.currentNode);
		Assert.IsType<Combat>(g.state.route);
	}

	/// <summary>
	/// With the pad alone: the first press focuses New Run, A opens the new-run screen, the D-pad
	/// moves down to a crew member and A picks them.
	/// </summary>
	[Fact]
	public void PadAloneOpensTheNewRunScreenAndPicksACrewMember()
	{
		void Press(G g, Buttons b)
		{
			Input.fakeButtons.Add(b);
			TestGame.Frame(g);
			TestGame.Frame(g);
		}
		G g = new G();
		MainMenu menu = new MainMenu();
		g.metaRoute = menu;
		TestGame.Frame(g);
		Press(g, Buttons.DPadDown);
		Assert.Equal(new UIKey(UK.menu_item, 0), Input.currentGpKey);
		Press(g, Buttons.A);
		NewRunOptions options = Assert.IsType<NewRunOptions>(menu.subRoute);
		// Down is pressed at most 10 times, stopping once pad focus is on a crew button.
		for (int i = 0; i < 10 && Input.currentGpKey?.k != UK.newRun_char; i++)
		{
			Press(g, Buttons.DPadDown);
		}
		Press(g, Buttons.A);
		// The focused key's value is the character's Deck, so that character alone is in the crew.
		Assert.Equal([(Deck)Input.currentGpKey!.Value.v], options.crew);
		// Input.currentGpKey is static, so it is cleared to keep this focus from reaching later
		// tests.
		Input.currentGpKey = null;
	}

	[Fact]
	public void ANewRunOpensWithTheBootSequenceOverItsBackgroundWhoseChoiceTheFirstZoneKeeps()
	{
		G g = new G();
		new NewRunOptions { crew = { Deck.dizzy, Deck.riggs, Deck.peri } }.Start(g, 7);
		Dialogue boot = Assert.IsType<Dialogue>(g.state.route);
		Assert.IsType<BGRunStart>(boot.bg);
		List<string> nodes = new List<string>();
		// At most 200 frames of 0.1 s while the boot dialogue stays the route, logging its node
		// key each frame. Subroutes are closed and choices clicked to move it on. FindIndex gives
		// -1 when no choice adds a card, and Math.Max turns that into the first choice.
		for (int i = 0; i < 200 && g.state.route == boot; i++)
		{
			TestGame.Frame(g, 0.1);
			nodes.Add(boot.key);
			if (boot.subRoute != null)
			{
				g.CloseRoute(boot.subRoute);
			}
			else if (boot.CurrentChoices(g) is List<Choice> choices)
			{
				// The drawback taken is the Debris card; the boon, the first offered.
				Click(g, new UIKey(UK.dialogue_choice, Math.Max(0, choices.FindIndex(ch => ch.actions.Any(a => a is AAddCard)))));
			}
		}
		// Distinct keeps first appearances in order, so the downside node must come before the
		// boot node and the first zone's.
		Assert.Equal(new[] { "BootSequenceDownside", "BootSequence", "ZoneFirst" }, nodes.Distinct());
		for (int i = 0; i < 40 && g.state.route is ZoneIntro; i++)
		{
			TestGame.Frame(g, 0.25);
		}
		Assert.IsType<MapRoute>(g.state.route);
		Assert.Single(g.state.deck, c => c is NonTempTrash);
	}

	[Fact]
	public void SameSeedGivesTheSameRunAndAnotherSeedAnother()
	{
		string Run(uint seed)
		{
			State s = new State();
			s.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, seed);
			// Each node adds its enemy key, or event when it has none, then its next indices
			// joined by slashes. The first value from three generators is appended, so both the
			// map and the random streams are compared.
			string map = string.Join(",", s.map.nodes.Select(n => (n.ai?.Key() ?? "event") + string.Join("/", n.next)));
			return map + "|" + s.rngAi.NextInt() + "|" + s.rngShuffle.NextInt() + "|" + s.rngCardOfferings.NextInt();
		}
		Assert.Equal(Run(12345), Run(12345));
		Assert.NotEqual(Run(12345), Run(54321));
	}

	[Theory]
	[InlineData(typeof(MapFirst))]
	[InlineData(typeof(MapLawless))]
	[InlineData(typeof(MapThree))]
	public void EachZoneFightsItsOwnEnemiesAndEndsAtItsBoss(Type zone)
	{
		State s = new State();
		for (uint seed = 1; seed <= 20; seed++)
		{
			MapBase map = (MapBase)Activator.CreateInstance(zone)!;
			map.Populate(s, new Rand(seed));
			foreach (MapNode node in map.nodes.Where(n => n.ai != null))
			{
				Assert.Equal(zone, node.ai!.GetType().GetCustomAttribute<AIMeta>()!.homeZone);
			}
			// Exactly one node has no next node, and it must be a boss fight with an enemy.
			MapNode boss = map.nodes.Single(n => n.next.Count == 0);
			Assert.Equal(BattleType.Boss, boss.battleType);
			Assert.NotNull(boss.ai);
			Assert.All(map.nodes.Where(n => n != boss), n => Assert.NotEmpty(n.next));
			// Every node past row 0 is the next of some node, so none is unreachable.
			Assert.All(map.nodes.Where(n => n.row > 0), n => Assert.Contains(map.nodes.IndexOf(n), map.nodes.SelectMany(m => m.next)));
		}
		Assert.Contains(MapBase.EnemiesOfZone(typeof(MapFirst)), ai => MapBase.GetBattleType(s, ai) == BattleType.Boss);
		Assert.Contains(MapBase.EnemiesOfZone(typeof(MapFirst)), ai => ai is WideCruiser);
		Assert.DoesNotContain(MapBase.EnemiesOfZone(typeof(MapFirst)), ai => ai is AsteroidBoss);
	}

	[Fact]
	public void DifficultyTurnsOnItsRulesAndThoseBelowIt()
	{
		State s = new State();
		bool[] Flags() => new[] { s.GetHardEvents(), s.GetHarderEnemies(), s.GetHarderElites(), s.GetHarderBosses(), s.GetWeirdWithIt() };
		s.difficulty = 0;
		Assert.All(Flags(), Assert.False);
		s.difficulty = NewRunOptions.difficulties.Count - 1;
		Assert.All(Flags(), Assert.True);
		s.difficulty = 1;
		// Difficulty 1 turns on only the first two flags, hard events and harder enemies.
		Assert.Equal(new[] { true, true, false, false, false }, Flags());
	}

	[Fact]
	public void TravelToAFightAndAnEventThenTheBossLeadsToTheNextZone()
	{
		G g = new G();
		State s = g.state;
		s.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, 7);
		s.route = new MapRoute();
		MapBase zone = s.map;
		((MapRoute)s.route).Travel(g, zone.nodes.FindIndex(n => n.row == 2));
		Assert.Null(zone.currentNode);
		Assert.IsType<MapRoute>(s.route);
		int first = zone.GetReachableNodes()[0];
		((MapRoute)s.route).Travel(g, first);
		Assert.Equal(zone.nodes[first].next, zone.GetReachableNodes());
		Combat c = Assert.IsType<Combat>(s.route);
		c.otherShip.hull = 0;
		// With the enemy at hull 0, up to 600 frames of 0.05 s, 30 s in all, for the fight to end.
		for (int i = 0; i < 600 && s.route == c; i++)
		{
			TestGame.Frame(g, 0.05);
		}
		List<Route?> shown = new List<Route?>();
		// Closes each screen the rewards queue shows until the map is back with the queue empty.
		for (int i = 0; i < 10 && !(s.route is MapRoute && s.rewardsQueue.actions.Count == 0); i++)
		{
			TestGame.Frame(g);
			shown.Add(s.route);
			if (s.route is not MapRoute)
			{
				g.CloseRoute(s.route!);
			}
		}
		Assert.Contains(shown, r => r is CardReward);
		Assert.IsType<MapRoute>(s.route);
		int ev = zone.GetReachableNodes().First(n => zone.nodes[n].ai == null);
		((MapRoute)s.route).Travel(g, ev);
		Assert.IsType<Dialogue>(s.route);
		int boss = zone.nodes.FindIndex(n => n.next.Count == 0);
		// The boss is reached by setting currentNode and building its Combat by hand, not by
		// travel.
		zone.currentNode = boss;
		c = Combat.Make(s, zone.nodes[boss].ai!);
		s.route = c;
		c.otherShip.hull = 0;
		g.CloseRoute(c);
		Assert.Contains(s.rewardsQueue.actions, a => a is AArtifactOffering);
		s.rewardsQueue.actions.Clear();
		// With the artifact offering cleared, one frame moves on to the next zone's intro, with
		// MapLawless and no node chosen yet.
		TestGame.Frame(g);
		Assert.IsType<ZoneIntro>(s.route);
		Assert.IsType<MapLawless>(s.map);
		Assert.Null(s.map.currentNode);
	}
}
