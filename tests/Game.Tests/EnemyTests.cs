/// <summary>
/// Every enemy of the game fought for a few turns, and the rules enemies aim by (AIHelpers).
/// </summary>
public class EnemyTests
{
	/// <summary>
	/// Every AI subclass, as the game's enemy lists find them (reflection over the game assembly).
	/// </summary>
	public static IEnumerable<object[]> Enemies() => typeof(AI).Assembly.GetTypes()
		.Where(t => t.IsSubclassOf(typeof(AI)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
		.OrderBy(t => t.Name)
		.Select(t => new object[] { t.FullName! });

	[Theory]
	[MemberData(nameof(Enemies))]
	public void EveryEnemyBuildsItsShipAndFightsSeveralTurns(string typeName)
	{
		G g = new G();
		State s = g.state;
		s.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, 4242);
		// The player's ship outlasts every enemy's first turns, so each fight runs its turns.
		s.ship.hullMax = s.ship.hull = 999;
		AI ai = (AI)Activator.CreateInstance(typeof(AI).Assembly.GetType(typeName)!)!;
		Combat c = Combat.Make(s, ai);
		s.route = c;
		Assert.NotEmpty(c.otherShip.parts);
		Assert.Same(ai, c.otherShip.ai);
		for (int frame = 0; frame < 4000 && c.turn < 4 && !c.IsOver(s); frame++)
		{
			// Talk shown over the fight is closed, as the player would close it.
			if (c.routeOverride != null)
				g.CloseRoute(c.routeOverride);
			if (c.PlayerCanAct(s))
				c.Queue(new AEndTurn());
			TestGame.Frame(g, 0.1);
		}
		Assert.True(c.turn >= 4 || c.IsOver(s), $"{typeName} stalled on turn {c.turn}");
	}

	[Fact]
	public void KickingTheBallIntoTheLeftGoalWinsTheMatchAndTheFoeLeaves()
	{
		G g = new G();
		State s = g.state;
		s.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, 4242);
		Combat c = Combat.Make(s, new FootballFoe());
		s.route = c;
		for (int i = 0; i < 200 && !c.PlayerCanAct(s); i++)
			TestGame.Frame(g, 0.1);
		int ballX = c.stuff.Single(kv => kv.Value is Football).Key;
		// A player's shot kicks the ball left, into the player's goal 4 columns away.
		c.Queue(new AKickMiette { x = ballX, dir = -6, motherDidIt = true });
		string? talk = null;
		for (int i = 0; i < 200 && c.otherShip.escapeTimer == null; i++)
		{
			if (c.routeOverride is Dialogue d)
			{
				talk = d.key;
				g.CloseRoute(d);
			}
			TestGame.Frame(g, 0.1);
		}
		Assert.Equal("SashaYouWin", talk);
		Assert.NotNull(c.otherShip.escapeTimer);
		Assert.DoesNotContain(c.stuff.Values, t => t is FootballGoal { isPlayerGoal: true });
	}

	[Fact]
	public void OpeningTurnsTakeTheOpeningPlans()
	{
		// The Cobalt's opening volley fires its stun cannons for 2 and leaves its big cannon idle.
		(G g, Combat c) = TestGame.Fight(new TheCobalt());
		Assert.Equal(2, Assert.IsType<IntentAttack>(c.otherShip.GetPart("stuncannon1")!.intent).damage);
		Assert.Null(c.otherShip.GetPart("bigcannon")!.intent);
		// The Timeline Ender opens with parts 0, 1 and 6 alone.
		(g, c) = TestGame.Fight(new TimelineEnder());
		Assert.Equal(new[] { 0, 1, 6 }, Enumerable.Range(0, c.otherShip.parts.Count).Where(i => c.otherShip.parts[i].intent != null));
		// The Minesweeper's starting drones stand on both launchers, so its first turn spawns none.
		(g, c) = TestGame.Fight(new DualDroneBaddie());
		Assert.IsType<DualDrone>(c.stuff[c.otherShip.GetWorldXOfPart("missiles1")!.Value]);
		Assert.IsType<DualDrone>(c.stuff[c.otherShip.GetWorldXOfPart("missiles2")!.Value]);
		Assert.DoesNotContain(c.otherShip.parts, p => p.intent is IntentSpawn);
	}

	private static Ship MakeShip(int x, params (PType type, string key)[] parts) => new Ship
	{
		x = x,
		parts = parts.Select(p => new Part { type = p.type, key = p.key }).ToList()
	};

	private static int MovedX(Ship ship, List<CardAction> actions)
		=> ship.x + actions.OfType<AMove>().Sum(m => m.dir);

	private static Ship Player() => MakeShip(4, (PType.wing, "wing1"), (PType.cannon, "cannon"), (PType.cockpit, "cockpit"), (PType.wing, "wing2"));

	[Fact]
	public void MoveToAimAtLinesTheNamedPartUpWithATargetPart()
	{
		State s = new State();
		Ship player = Player();
		for (int i = 0; i < 20; i++)
		{
			Ship enemy = MakeShip(12, (PType.wing, "w"), (PType.cannon, "gun"), (PType.cannon, "gun2"));
			int x = MovedX(enemy, AIHelpers.MoveToAimAt(s, enemy, player, key: "gun", forceToEndWithPartKey: true, useAutoDodgeIfPossible: false));
			Assert.InRange(x + 1, player.x, player.x + player.parts.Count - 1);
		}
	}

	[Fact]
	public void MoveToAimAtWithoutForceMayLineUpAnotherPartOfTheSameType()
	{
		State s = new State();
		Ship player = MakeShip(4, (PType.cockpit, "cockpit"));
		var ends = new HashSet<int>();
		for (int i = 0; i < 40; i++)
		{
			Ship enemy = MakeShip(12, (PType.cannon, "gun"), (PType.wing, "w"), (PType.cannon, "gun2"));
			ends.Add(MovedX(enemy, AIHelpers.MoveToAimAt(s, enemy, player, aimAt: "gun", useAutoDodgeIfPossible: false)));
		}
		Assert.Equal(new HashSet<int> { 4, 2 }, ends);
	}

	[Fact]
	public void MoveToAimAtDodgesThePlayersCannonWhenItCan()
	{
		State s = new State();
		Ship player = Player();
		for (int i = 0; i < 20; i++)
		{
			// One column wide: lined up with any part but the cannon (x 5), it stays out of its fire.
			Ship enemy = MakeShip(12, (PType.cannon, "gun"));
			int x = MovedX(enemy, AIHelpers.MoveToAimAt(s, enemy, player, "gun"));
			Assert.Contains(x, new[] { 4, 6, 7 });
		}
	}

	[Fact]
	public void MoveToAimAtStopsAtMaxMoveAndIgnoresAMissingPart()
	{
		State s = new State();
		Ship player = Player();
		Ship enemy = MakeShip(20, (PType.cannon, "gun"));
		AMove move = Assert.IsType<AMove>(Assert.Single(AIHelpers.MoveToAimAt(s, enemy, player, 0, 3)));
		Assert.Equal(-3, move.dir);
		Assert.False(move.targetPlayer);
		Assert.Empty(AIHelpers.MoveToAimAt(s, enemy, player, "noSuchPart"));
		// The nearest lined-up spot with the dumb pick: the right wing at x 7.
		Assert.Equal(7, MovedX(enemy, AIHelpers.MoveToAimAt(s, enemy, player, "gun", useAutoDodgeIfPossible: false, nextTickMoveDumb: true)));
	}
}
