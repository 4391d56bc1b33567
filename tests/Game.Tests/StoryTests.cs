/*
 * Tests the story system by driving a real G frame by frame through TestGame, or by calling
 * Dialogue.Choose directly on a fresh run. Map-event and fight tests read lines with ReadLines,
 * which clicks the text panel until choices appear or the dialogue is gone. Reflection over
 * Events' public static methods that return List<Choice> lets two tests cover every choice
 * function without naming any. The search tests build a bare State and Story and call
 * StoryNode.Filter, Story.MarkNodeSeen and Story.Query directly, with no frames.
 */
using System.Reflection;

/// <summary>
/// Story events and dialogue: a map event's dialogue and its choices, every Events function's
/// choices, mid-combat talk, and the story search (Story.Query, StoryNode.Filter).
/// </summary>
public class StoryTests
{
	/// <summary>
	/// Every caller that passes no seed gets seed 7, so those tests begin from the same run setup
	/// with the same three crew decks.
	/// </summary>
	private static G NewRun(uint seed = 7)
	{
		G g = new G();
		g.state.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, seed);
		return g;
	}

	/// <summary>
	/// Clicks on the text panel until the dialogue's choices show (or it closes).
	/// </summary>
	private static void ReadLines(G g, Dialogue d)
	{
		// Each round runs one frame to check, then one frame with a click; after 20 rounds it
		// returns silently and the caller's asserts report the failure.
		for (int i = 0; i < 20; i++)
		{
			TestGame.Frame(g);
			if (g.state.GetDialogue() != d || g.boxes.Any(b => b.key?.k == UK.dialogue_choice))
			{
				return;
			}
			// The click is set before the frame that reads it, at a point taken to lie on the text
			// panel.
			Input.fakeClick = new Vec(240.0, 200.0);
			TestGame.Frame(g);
		}
	}

	[Fact]
	public void MapEventShowsItsLinesAndTheChoiceTakenRunsItsActions()
	{
		G g = NewRun();
		State s = g.state;
		// Every other map event has been met this run, so the map's search finds this one.
		foreach (var kv in DB.story.all.Where(kv => kv.Value.type == NodeType.@event && kv.Key != "DraculaTime"))
		{
			s.storyVars.oncePerRunTags.Add(kv.Key);
		}
		// A fresh MapRoute makes the next frame lay out the map's boxes, which the click below
		// looks up by key.
		s.route = new MapRoute();
		// The first node past row 0 with no ai is used as the event node; the current node is then
		// set to one that links to it, so it can be clicked.
		int ev = s.map.nodes.FindIndex(n => n.ai == null && n.row > 0);
		s.map.currentNode = s.map.nodes.FindIndex(n => n.next.Contains(ev));
		TestGame.Frame(g);
		TestGame.Click(g, new UIKey(UK.map_node, ev));
		Dialogue d = Assert.IsType<Dialogue>(s.route);
		Assert.Equal("DraculaTime", d.key);
		// On the first frame the shout is still printing, so no choice boxes exist yet.
		TestGame.Frame(g);
		Assert.False(d.CurrentShout()!.IsDonePrinting());
		Assert.DoesNotContain(g.boxes, b => b.key?.k == UK.dialogue_choice);
		ReadLines(g, d);
		// Reading the node records it as visited and adds its own key to the once-per-run tags.
		Assert.Contains("DraculaTime", s.storyVars.visitedNodes);
		Assert.Contains("DraculaTime", s.storyVars.oncePerRunTags);
		int cards = s.deck.Count;
		// Choice 0 adds one DraculaCard and moves the same Dialogue object on to the follow-up
		// node.
		TestGame.Click(g, new UIKey(UK.dialogue_choice, 0));
		Assert.Equal(cards + 1, s.deck.Count);
		Assert.IsType<DraculaCard>(s.deck.Last());
		Assert.Equal("DraculaTime_After", d.key);
		ReadLines(g, d);
		// After the follow-up node is read, one more frame hands the route back to the map.
		TestGame.Frame(g);
		Assert.IsType<MapRoute>(s.route);
	}

	[Fact]
	public void ACrewMemberWhoJoinsMidRunBringsStarterCardsCountedAsOwned()
	{
		G g = NewRun();
		State s = g.state;
		// The dialogue is opened directly, not through the map.
		Dialogue d = new Dialogue(s, "CrystallizedFriendEvent");
		s.route = d;
		ReadLines(g, d);
		TestGame.Click(g, new UIKey(UK.dialogue_choice, 0));
		// The checks below expect dizzy to leave and a crew member from outside the three starting
		// decks to be added last.
		Deck joined = s.characters.Last().deckType!.Value;
		Assert.DoesNotContain(s.characters, ch => ch.deckType == Deck.dizzy);
		Assert.DoesNotContain(joined, new[] { Deck.dizzy, Deck.riggs, Deck.peri });
		Assert.All(StarterDeck.starterSets[joined].cards, card => Assert.Contains(card.Key(), s.storyVars.cardsOwned));
	}

	/// <summary>
	/// Yields one Theory case per public static Events method that returns List&lt;Choice&gt;,
	/// named by its method name.
	/// </summary>
	public static IEnumerable<object[]> EventsFunctions() => typeof(Events).GetMethods(BindingFlags.Public | BindingFlags.Static)
		.Where(m => m.ReturnType == typeof(List<Choice>)).Select(m => new object[] { m.Name });

	[Theory]
	[MemberData(nameof(EventsFunctions))]
	public void EveryEventsFunctionIsOpenedByANodeAndEachChoiceRuns(string func)
	{
		// Some story node must name this function as its choiceFunc, or nothing could open it.
		Assert.Contains(DB.story.all.Values, n => n.choiceFunc == func);
		int count = Choice.BuildChoices(NewRun().state, func).Count;
		Assert.True(count > 0);
		for (int i = 0; i < count; i++)
		{
			// A choice with chance above zero is run twice, once for each branch; the choices are
			// rebuilt on a fresh run just to read that chance.
			foreach (bool chanceBranch in (Choice.BuildChoices(NewRun().state, func)[i].chance > 0) ? new[] { false, true } : new[] { false })
			{
				G g = NewRun();
				State s = g.state;
				// ShieldPrep is added here and in the next test, so both build choices with that
				// artifact owned.
				s.artifacts.Add(new ShieldPrep());
				string start = DB.story.all.First(kv => kv.Value.choiceFunc == func).Key;
				Dialogue d = new Dialogue(s, start);
				s.route = d;
				Choice choice = Choice.BuildChoices(s, func)[i];
				// Setting chance to exactly 1 or 0 forces the branch, so next is the key that
				// branch should lead to.
				choice.chance = chanceBranch ? 1.0 : 0.0;
				string? next = chanceBranch ? choice.keyChance : choice.key;
				d.Choose(g, choice);
				// Three frames let queued actions run.
				for (int f = 0; f < 3; f++)
				{
					TestGame.Frame(g);
				}
				// The key is only checked when the dialogue still owns the route, with no
				// sub-route and no queued actions, and next resolves to an existing node; branches
				// that open a fight or another screen skip it.
				if (s.route == d && d.subRoute == null && d.actionQueue.Count == 0 && DB.story.QuickLookup(s, next) is string k && DB.story.GetNode(k) != null)
				{
					Assert.Equal(k, d.key);
				}
			}
		}
	}

	[Fact]
	public void EveryChoiceKeyThatGoesOnHasItsNode()
	{
		G g = NewRun();
		g.state.artifacts.Add(new ShieldPrep());
		foreach (MethodInfo m in typeof(Events).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.ReturnType == typeof(List<Choice>)))
		{
			foreach (Choice c in Choice.BuildChoices(g.state, m.Name))
			{
				// keyChance is only checked when the choice has a chance above zero.
				foreach (string? key in new[] { c.key, c.chance > 0 ? c.keyChance : null })
				{
					// A branch whose actions start a combat is skipped.
					bool fight = (key == c.key ? c.actions : c.actionsChance).Any(a => a is AStartCombat);
					if (key != null && !fight)
					{
						Assert.True(DB.story.GetNode(DB.story.QuickLookup(g.state, key)) != null, m.Name + " -> " + key);
					}
				}
			}
		}
	}

	[Fact]
	public void EnemyTalksInTheFightAndTheFightWaitsForIt()
	{
		G g = NewRun();
		State s = g.state;
		s.route = Combat.Make(s, new WideCruiser());
		Combat c = (Combat)s.route;
		// Up to 200 frames are run until the fight puts a dialogue over itself.
		for (int i = 0; i < 200 && c.routeOverride == null; i++)
		{
			TestGame.Frame(g);
		}
		Dialogue d = Assert.IsType<Dialogue>(c.routeOverride);
		Assert.Equal(d, s.GetDialogue());
		Assert.Equal("miner", d.CurrentShout()!.who);
		// While that dialogue is open, the player cannot act in the fight.
		Assert.False(c.PlayerCanAct(s));
		ReadLines(g, d);
		TestGame.Frame(g);
		// Once the lines are read, the override clears, the same Combat still holds the route and
		// its tag is kept for this fight.
		Assert.Null(c.routeOverride);
		Assert.Same(c, s.route);
		Assert.Contains("MinerMidcombat", s.storyVars.oncePerCombatTags);
	}

	[Fact]
	public void AFightAChoiceStartsOpensWithTheChosenNodesLines()
	{
		G g = NewRun();
		State s = g.state;
		Dialogue d = new Dialogue(s, "ArtifactRansom");
		s.route = d;
		// The last choice starts a fight, whose override dialogue shows the chosen node.
		d.Choose(g, Choice.BuildChoices(s, "ArtifactRansom").Last());
		Combat c = Assert.IsType<Combat>(s.route);
		Assert.Equal("ArtifactRansom_No", Assert.IsType<Dialogue>(c.routeOverride).key);
	}

	[Fact]
	public void ChanceRollPicksTheChanceBranchWithTheEventsSeed()
	{
		bool sawChance = false, sawNormal = false;
		for (uint seed = 1; seed <= 30; seed++)
		{
			G g = NewRun();
			State s = g.state;
			// The multiplication wraps in uint, so seed 2 gives 5308871522 − 4294967296 =
			// 1013904226.
			s.rngCurrentEvent = new Rand(seed * 2654435761u);
			// A second Rand on the same seed yields the first value that Choose is expected to
			// draw from rngCurrentEvent.
			double roll = new Rand(seed * 2654435761u).Next();
			Dialogue d = new Dialogue(s, "CafeSmuggler");
			s.route = d;
			Choice yes = Choice.BuildChoices(s, "CafeSmuggler")[0];
			d.Choose(g, yes);
			bool chance = roll < yes.chance;
			Assert.Equal(chance ? "CafeSmuggler_Yes_YesFight" : "CafeSmuggler_Yes_NoFight", d.nextKey);
			Assert.Equal(chance, d.actionQueue.Any(a => a is ADanger));
			sawChance |= chance;
			sawNormal |= !chance;
		}
		// The 30 seeds must reach both branches at least once.
		Assert.True(sawChance && sawNormal);
	}

	/// <summary>
	/// With no lookup keys given, lookup stays null rather than an empty set.
	/// </summary>
	private static StorySearch Search(NodeType? ty = null, params string[] lookup) => new StorySearch
	{
		ty = ty,
		lookup = lookup.Length > 0 ? lookup.ToHashSet() : null
	};

	[Fact]
	public void FilterTestsTypeLookupAndEachCondition()
	{
		State s = new State();
		StoryNode ev = new StoryNode { type = NodeType.@event };
		Assert.True(StoryNode.Filter("a", ev, s, Search(NodeType.@event)));
		Assert.False(StoryNode.Filter("a", ev, s, Search(NodeType.combat)));
		// A search asking for a lookup key rejects a node that has none, and a node with lookup
		// keys is rejected by a search without any.
		Assert.False(StoryNode.Filter("a", ev, s, Search(null, "shop")));
		StoryNode looked = new StoryNode { lookup = new HashSet<string> { "shop" } };
		Assert.True(StoryNode.Filter("b", looked, s, Search(null, "shop")));
		Assert.False(StoryNode.Filter("b", looked, s, Search(null, "other")));
		Assert.False(StoryNode.Filter("b", looked, s, Search()));
		// extraConditions is applied to the node, so a node without priority fails it.
		Assert.False(StoryNode.Filter("a", ev, s, new StorySearch { extraConditions = n => n.priority }));
		// Each case pairs a node condition with the change to the search that meets it.
		var cases = new (Action<StoryNode>, Action<StorySearch>)[]
		{
			(n => n.allPresent = new HashSet<string> { "dizzy" }, q => q.charactersConsideredPresent.Add("dizzy")),
			(n => n.nonePresent = new HashSet<string> { "riggs" }, q => q.charactersConsideredPresent.Remove("riggs")),
			(n => n.unlockedChars = new HashSet<string> { "shard" }, q => q.unlockedChars.Add("shard")),
			(n => n.hasArtifacts = new HashSet<string> { "ShieldPrep" }, q => q.artifactKeys.Add("ShieldPrep")),
			(n => n.doesNotHaveArtifacts = new HashSet<string> { "CargoHold" }, q => q.artifactKeys.Remove("CargoHold")),
			(n => n.enemyIntents = new HashSet<string> { "bigShot" }, q => q.allEnemyIntents.Add("bigShot")),
			(n => n.enemyParts = new HashSet<string> { "missiles" }, q => q.allEnemyParts.Add("missiles")),
			(n => n.droneTypes = new HashSet<string> { "spaceMine" }, q => q.allDroneTypes.Add("spaceMine")),
			(n => n.friendlyDroneTypes = new HashSet<string> { "shieldDrone" }, q => q.allFriendlyDroneTypes.Add("shieldDrone")),
			(n => n.hostileDroneTypes = new HashSet<string> { "asteroid" }, q => q.allHostileDroneTypes.Add("asteroid")),
			(n => n.enemyHasWeakPart = true, q => q.enemyHasWeakPart = true),
			(n => n.enemyHasBrittlePart = false, q => q.enemyHasBrittlePart = false),
			(n => n.enemyHasArmoredPart = true, q => q.enemyHasArmoredPart = true),
			(n => n.specialFight = "football", q => q.specialFight = "football"),
		};
		foreach ((Action<StoryNode> setNode, Action<StorySearch> meet) in cases)
		{
			StoryNode n = new StoryNode();
			setNode(n);
			StorySearch q = Search();
			// The base search makes every case fail first: riggs is present, CargoHold is held and
			// a brittle part is reported, and every other set lacks the wanted value.
			q.charactersConsideredPresent.Add("riggs");
			q.artifactKeys.Add("CargoHold");
			q.enemyHasBrittlePart = true;
			Assert.False(StoryNode.Filter("n", n, s, q));
			meet(q);
			Assert.True(StoryNode.Filter("n", n, s, q));
		}
	}

	[Fact]
	public void OncePerTagsHoldUntilTheRunOrFightIsOver()
	{
		State s = new State();
		Story story = new Story();
		story.all["once"] = new StoryNode { oncePerRun = true };
		story.all["tagged"] = new StoryNode { oncePerRunTags = new HashSet<string> { "pirates" } };
		story.all["sibling"] = new StoryNode { oncePerRunTags = new HashSet<string> { "pirates" } };
		story.all["fight"] = new StoryNode { oncePerCombat = true };
		// Before anything is marked seen, all four nodes pass.
		Assert.All(story.all, kv => Assert.True(StoryNode.Filter(kv.Key, kv.Value, s, Search())));
		foreach (string key in new[] { "once", "tagged", "fight" })
		{
			story.MarkNodeSeen(s, key);
		}
		// sibling was never marked, yet it fails because it shares the pirates tag with tagged.
		Assert.All(story.all, kv => Assert.False(StoryNode.Filter(kv.Key, kv.Value, s, Search())));
		// Clearing after a fight frees only the once-per-combat node.
		s.storyVars.ResetAfterCombat();
		Assert.True(StoryNode.Filter("fight", story.all["fight"], s, Search()));
		Assert.False(StoryNode.Filter("once", story.all["once"], s, Search()));
		s.storyVars.ResetForNewRun();
		Assert.All(story.all, kv => Assert.True(StoryNode.Filter(kv.Key, kv.Value, s, Search())));
	}

	[Fact]
	public void QueryPrefersPriorityThenUnseenAndResetsWhenAllAreSeen()
	{
		State s = new State();
		Story story = new Story();
		story.all["a"] = new StoryNode { type = NodeType.@event };
		story.all["b"] = new StoryNode { type = NodeType.@event };
		story.all["talk"] = new StoryNode { type = NodeType.combat };
		// An extra condition that is always false leaves nothing to return, so Query gives null.
		Assert.Null(story.Query(s, NodeType.@event, null, n => false));
		story.MarkNodeSeen(s, "a");
		Assert.Equal("b", story.Query(s, NodeType.@event));
		story.MarkNodeSeen(s, "b");
		// With every event seen, the visited set is cleared and either node can come back.
		Assert.Contains(story.Query(s, NodeType.@event), new[] { "a", "b" });
		Assert.Empty(s.storyVars.visitedNodes);
		story.all["urgent"] = new StoryNode { type = NodeType.@event, priority = true };
		// A priority node wins over the unseen ones.
		Assert.Equal("urgent", story.Query(s, NodeType.@event));
		// QuickLookup returns an existing key as it is, even for a combat node.
		Assert.Equal("talk", story.QuickLookup(s, "talk"));
	}

	[Fact]
	public void QueryInAFightFindsNodesOnTheEnemyAndItsParts()
	{
		G g = NewRun();
		State s = g.state;
		Story story = new Story();
		story.all["miner"] = new StoryNode
		{
			type = NodeType.combat,
			allPresent = new HashSet<string> { "miner", "dizzy" },
			enemyParts = new HashSet<string> { "cockpit" },
			enemyHasBrittlePart = true,
			hasArtifacts = new HashSet<string> { s.artifacts[0].Key() }
		};
		// Outside a fight, the combat node is not found.
		Assert.Null(story.Query(s, NodeType.combat));
		s.route = Combat.Make(s, new WideCruiser());
		Assert.Equal("miner", story.Query(s, NodeType.combat));
		s.route = Combat.Make(s, new PaybackBruiserZ1());
		// With a different enemy, the node's enemy conditions are no longer met.
		Assert.Null(story.Query(s, NodeType.combat));
	}
}
