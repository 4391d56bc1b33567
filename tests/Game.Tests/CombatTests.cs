/*
 * Combat rules checked through fights started by TestGame.Fight. Each check sets up a board by
 * writing ship x, hull, shields, walls, card piles or the stuff dictionary directly. It then
 * advances with Settle, EndTurn or single frames and asserts on hull, energy, piles, turn count
 * and the route reached. The fight-ending checks follow the route out of combat to the map or the
 * main menu, closing any other screens that open on the way.
 */
using static TestGame;

/// <summary>
/// Fights as the map starts them: the turn loop, the action queue, intents, the middle row,
/// walls, and the fight's end (rewards and map, or the run's end).
/// </summary>
public class CombatTests
{
	/// <summary>
	/// Costs 2 and deals 1 damage, so energy refusal at 1 and a play at 2 can both be checked;
	/// being private, it stays out of the card sweep.
	/// </summary>
	private class Zap : Card
	{
		public override CardData GetData(State state) => new CardData { cost = 2 };

		public override List<CardAction> GetActions(State s, Combat c) => [new AAttack { damage = 1 }];
	}

	private static Ship Player(G g) => g.state.ship;

	[Fact]
	public void PlayingCardsAndEndingTurnsWinsTheFightThenTheMapOffersItsRewards()
	{
		(G g, Combat c) = Fight(new SimpleMissiler());
		Assert.Equal(1, c.turn);
		Assert.True(c.hand.Count >= Player(g).baseDraw);
		Assert.Contains(c.otherShip.parts, p => p.intent != null);
		// Two enemy hull keeps the turn loop short; it stops after 20 turns or once the route
		// leaves the fight.
		c.otherShip.hull = 2;
		for (int turn = 0; turn < 20 && g.state.route == c; turn++)
		{
			// Aim the cannon at the enemy, then play what energy allows.
			Player(g).x = c.otherShip.x + c.otherShip.parts.FindIndex(p => p.type != PType.empty) - Player(g).parts.FindIndex(p => p.type == PType.cannon && p.active);
			for (int n = 0; n < 10 && g.state.route == c && c.PlayerCanAct(g.state); n++)
			{
				// Takes the first playable card that energy covers; once none is left, the turn is
				// ended.
				Card? card = c.hand.FirstOrDefault(k => !k.GetDataWithOverrides(g.state).unplayable && k.GetDataWithOverrides(g.state).cost <= c.energy);
				if (card == null)
				{
					break;
				}
				TestGame.Frame(g);
				// Single throws if the card has no box or has more than one.
				TestGame.Click(g, g.boxes.Single(b => b.key == new UIKey(UK.card, card.uuid)));
				Assert.DoesNotContain(card, c.hand.Where(k => !k.GetDataWithOverrides(g.state).infinite));
				Settle(g, c);
			}
			if (g.state.route == c && c.PlayerCanAct(g.state))
			{
				EndTurn(g, c);
			}
		}
		Assert.IsType<MapRoute>(g.state.route);
		Assert.True(Player(g).hull > 0);
		Assert.Contains(g.state.rewardsQueue.actions, a => a is ACardOffering);
		// The ship carries no status effects out of a won fight.
		Assert.Empty(Player(g).statusEffects);
	}

	[Fact]
	public void AWonBossFightGrowsTheShipsMaxHullAndHullByItsBossGainWhileAnEliteWinWithNoGainQueuesNone()
	{
		(G g, Combat c) = Fight(new OneGun());
		// Pointing the current node at the boss node makes this win count as a boss win.
		g.state.map.currentNode = g.state.map.nodes.FindIndex(n => n.battleType == BattleType.Boss);
		(int hull, int hullMax) = (Player(g).hull, Player(g).hullMax);
		c.otherShip.hull = 0;
		// Any screen other than combat or the map is closed, so the rewards are taken until the
		// map is no longer MapFirst.
		for (int i = 0; i < 600 && g.state.map is MapFirst; i++)
		{
			TestGame.Frame(g, 0.05);
			if (g.state.route is not (Combat or MapRoute))
			{
				g.CloseRoute(g.state.route!);
			}
		}
		Assert.Equal(hullMax + Player(g).hpGainFromBossKills, Player(g).hullMax);
		Assert.Equal(hull + Player(g).hpGainFromBossKills, Player(g).hull);
		// An elite win queues neither a max-hull nor a heal reward.
		g.state.QueueRewards(BattleType.Elite);
		Assert.DoesNotContain(g.state.rewardsQueue.actions, a => a is AHullMax or AHeal);
	}

	[Fact]
	public void TheCameraKeepsBothShipsOnScreenAndTheNextFightStartsAtTheStartingColumn()
	{
		(G g, Combat c) = Fight(new OneGun());
		foreach (int x in new[] { c.otherShip.x - 15, c.otherShip.x + 15 })
		{
			Player(g).x = x;
			for (int i = 0; i < 120; i++)
			{
				TestGame.Frame(g);
			}
			foreach ((Ship ship, string prefix) in new[] { (Player(g), "player"), (c.otherShip, "enemy") })
			{
				Rect r = g.boxes.Single(b => b.key == new UIKey(UK.part, 0, prefix)).rect;
				// The first part's box may sit anywhere from 0 to the screen width less 16 px per
				// part, so the whole ship stays on screen.
				Assert.InRange(r.x, 0, G.screenSize.x - 16 * ship.parts.Count);
			}
		}
		// The next fight starts from the starting column again, where enemies and walls expect it.
		Combat.Make(g.state, new OneGun());
		// A new fight puts the player back at the starter ship's own x.
		Assert.Equal(StarterShip.ships[Player(g).key].ship.x, Player(g).x);
	}

	[Fact]
	public void LosingTheShipEndsTheRunAtTheMainMenu()
	{
		(G g, Combat c) = Fight(new OneGun { damage = 5 });
		// At 1 hull and x 7, the OneGun's 5-damage shot destroys the ship on the enemy turn.
		Player(g).hull = 1;
		Player(g).x = 7;
		EndTurn(g, c);
		Assert.Null(g.state.route);
		Assert.IsType<MainMenu>(g.metaRoute);
	}

	[Fact]
	public void EnemyIntentHitsThePartInLineAndMissesOnceThePlayerMovesAway()
	{
		(G g, Combat c) = Fight(new OneGun());
		Ship ship = Player(g);
		ship.Set(Status.shield, 0);
		// At x 6 the enemy shot costs 2 hull; moving to 9 afterwards makes the second shot miss,
		// and the turn count reaches 3.
		ship.x = 8 - 2;
		int hull = ship.hull;
		EndTurn(g, c);
		Assert.Equal(hull - 2, ship.hull);
		Assert.NotNull(c.otherShip.GetPart("cannon")!.intent);
		ship.x = 8 + 1;
		EndTurn(g, c);
		Assert.Equal(hull - 2, ship.hull);
		Assert.Equal(3, c.turn);
	}

	[Fact]
	public void CardsCostEnergyWhichComesBackEachTurn()
	{
		(G g, Combat c) = Fight(new OneGun { damage = 0 });
		int start = c.energy;
		Assert.Equal(Player(g).baseEnergy, start);
		Zap zap = new Zap();
		c.hand.Add(zap);
		c.energy = 1;
		Assert.False(c.TryPlayCard(g.state, zap));
		c.energy = 2;
		Assert.True(c.TryPlayCard(g.state, zap));
		Assert.Equal(0, c.energy);
		Assert.Contains(zap, c.discard);
		EndTurn(g, c);
		Assert.Equal(start, c.energy);
	}

	[Fact]
	public void DrawingFromAnEmptyPileShufflesTheDiscardBackIn()
	{
		(G g, Combat c) = Fight(new OneGun { damage = 0 });
		// With every card in discard and nothing in deck, drawing 3 shuffles the whole discard
		// back in, leaving all − 3 in the deck.
		c.discard.AddRange(g.state.deck);
		c.discard.AddRange(c.hand);
		g.state.deck.Clear();
		c.hand.Clear();
		int all = c.discard.Count;
		c.DrawCards(g.state, 3);
		Assert.Equal(3, c.hand.Count);
		Assert.Empty(c.discard);
		Assert.Equal(all - 3, g.state.deck.Count);
		// Asking for 99 cards stops at MAX_HAND.
		c.DrawCards(g.state, 99);
		Assert.Equal(Combat.MAX_HAND, c.hand.Count);
	}

	[Fact]
	public void QueueImmediateRunsBeforeWhatWasQueuedAndEachActionWaitsItsTimer()
	{
		(G g, Combat c) = Fight(new OneGun { damage = 0 });
		c.Queue(new AEnergy { changeAmount = 1 });
		// The immediate −10 runs first and leaves 0 rather than a negative count. After 0.01 s the
		// +1 is still waiting on its timer, and it then brings energy to 1.
		c.QueueImmediate(new AEnergy { changeAmount = -10 });
		TestGame.Frame(g, 0.01);
		Assert.Equal(0, c.energy);
		Assert.IsType<AEnergy>(c.currentCardAction);
		Settle(g, c);
		Assert.Equal(1, c.energy);
	}

	[Fact]
	public void AShotIsStoppedByAnAsteroidAndAMissileAndADroneHitAtTheTurnsEnd()
	{
		(G g, Combat c) = Fight(new OneGun { damage = 0 });
		Ship enemy = c.otherShip;
		int cannonX = Player(g).x + Player(g).parts.FindIndex(p => p.type == PType.cannon);
		// Shifts the ship so its cannon sits in column 8, under the asteroid.
		Player(g).x += 8 - cannonX;
		// The stuff dictionary is keyed by column, and each object's x matches its key.
		c.stuff[8] = new Asteroid { x = 8 };
		c.Queue(new AAttack { damage = 1 });
		Settle(g, c);
		Assert.Empty(c.stuff);
		// The asteroid absorbs the shot and is removed, so enemy hull stays at 3.
		Assert.Equal(3, enemy.hull);
		c.stuff[8] = new Missile { x = 8, missileType = MissileType.normal };
		c.stuff[9] = new AttackDrone { x = 9 };
		// At end of turn the missile and the drone together take the enemy to 0; only the drone is
		// left in stuff.
		EndTurn(g, c);
		Assert.Equal(0, enemy.hull);
		Assert.IsType<AttackDrone>(Assert.Single(c.stuff).Value);
	}

	[Fact]
	public void AMineHurtsTheShipOfTheSideThatDestroyedIt()
	{
		(G g, Combat c) = Fight(new OneGun { damage = 0 });
		c.stuff[8] = new SpaceMine { x = 8 };
		// With playerDidIt false, the mine's damage goes to the enemy ship, leaving it at 1.
		c.DestroyDroneAt(g.state, 8, playerDidIt: false);
		Settle(g, c);
		Assert.Equal(1, c.otherShip.hull);
	}

	[Fact]
	public void AWallStopsAMoveAndASharpOneHurts()
	{
		(G g, Combat c) = Fight(new OneGun { damage = 0 });
		Ship ship = Player(g);
		ship.Set(Status.shield, 0);
		c.leftWall = ship.x - 1;
		c.wallDamage = 1;
		int hull = ship.hull;
		// The wall one column to the left stops the 3-column move at leftWall, and wallDamage
		// takes 1 hull.
		c.Queue(new AMove { dir = -3, targetPlayer = true });
		Settle(g, c);
		Assert.Equal(c.leftWall, ship.x);
		Assert.Equal(hull - 1, ship.hull);
	}
}
