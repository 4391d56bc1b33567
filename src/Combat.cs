using FSPRO;

/// <summary>
/// A fight: the player's ship (the run's) against otherShip, built and flown by its AI. The
/// player draws a hand from the run's deck (the draw pile during a fight), plays cards with
/// energy, moves, and ends the turn; then the middle row and the enemy act, and the next turn
/// begins. Everything that happens goes through the action queue, one action at a time, each
/// waiting its timer. The fight ends when a ship is destroyed or flees.
/// </summary>
public class Combat : Route, OnMouseDown
{
	public const int MAX_HAND = 10;

	/// <summary>
	/// The camera at rest: where combat-world (0, 0) sits on the screen. Camera moves its x to
	/// follow the ships, and the background scrolls by how far it moved.
	/// </summary>
	public static readonly Vec CAMERA = new Vec(80.0, 43.0);

	/// <summary>
	/// The camera keeps the middle between the two ships in the middle of the screen; with only the
	/// alternate death's invisible stand-in for an enemy, it centres the player's ship.
	/// </summary>
	private Vec Camera(G g) => new Vec(Math.Round(G.screenSize.x / 2.0 - (g.state.ship.GetCombatCenter(g).x + (otherShip.ai is InvisiblePlaceholder ? g.state.ship : otherShip).GetCombatCenter(g).x) / 2.0), CAMERA.y);

	/// <summary>
	/// The middle row's height in the combat world.
	/// </summary>
	public const double MIDROW_Y = 60.0;

	public Ship otherShip = new Ship();

	public FightModifier? modifier;

	public BG bg = new BG();

	/// <summary>
	/// The middle row: objects by world column.
	/// </summary>
	public Dictionary<int, StuffBase> stuff = new Dictionary<int, StuffBase>();

	/// <summary>
	/// Objects that left the row and are still flying (missiles on their way to a ship).
	/// </summary>
	public List<StuffBase> stuffOutro = new List<StuffBase>();

	public ActionQueue actionQueue = new ActionQueue();

	public CardAction? currentCardAction;

	/// <summary>
	/// A screen an action opened over the fight (a card pick, a dialogue); the fight waits for it.
	/// </summary>
	public Route? routeOverride;

	public List<Card> hand = new List<Card>();

	public List<Card> discard = new List<Card>();

	public List<Card> exhausted = new List<Card>();

	public int energy;

	public int turn;

	public bool isPlayerTurn;

	public int cardsPlayedThisTurn;

	/// <summary>
	/// Seconds since the fight began; the ships fly in over the first ones.
	/// </summary>
	public double introTimer;

	public double lowPriorityCooldown;

	public bool noReward;

	public string? specialFight;

	public int isHoveringMove;

	public int isHoveringDroneMove;

	public int? leftWall;

	public int? rightWall;

	public int? leftForcefield;

	public int? rightForcefield;

	/// <summary>
	/// Hull a ship loses when it rams a wall; null for harmless walls.
	/// </summary>
	public int? wallDamage;

	public List<FX> fx = new List<FX>();

	/// <summary>
	/// Seconds since a ship was destroyed or fled; the fight closes after the explosion.
	/// </summary>
	public double? endTimer;

	public const double INTRO_DURATION = 1.2;

	public const double END_DURATION = 2.0;

	/// <summary>
	/// Starts a fight against ai: its ship, modifier and background, its setup and the
	/// modifier's, its first intents, then the player's first turn.
	/// </summary>
	public static Combat Make(State s, AI ai, bool inCutscene = false, bool getDemoMode = false)
	{
		Combat c = new Combat();
		s.ship.isPlayerShip = true;
		// Every fight starts from the starting column: enemies, walls and the midrow are placed around it.
		s.ship.x = StarterShip.ships.TryGetValue(s.ship.key, out StarterShip? starter) ? starter.ship.x : s.ship.x;
		s.ship.xLerped = s.ship.x;
		s.ship.deathProgress = null;
		s.ship.escapeTimer = null;
		c.otherShip = ai.BuildShipForSelf(s);
		c.otherShip.ai = ai;
		c.otherShip.isPlayerShip = false;
		c.otherShip.xLerped = c.otherShip.x;
		c.bg = ai.MakeBG();
		c.modifier = ai.GetModifier(s, c);
		if (c.modifier?.BGOverride() is BG over)
		{
			c.bg = over;
		}
		ai.OnCombatStart(s, c);
		if (c.modifier != null)
		{
			c.Queue(c.modifier.GetCombatStartActions(s, c));
		}
		c.Queue(new AEnemyTurn { afterIntents = true });
		return c;
	}

	public int GetTurnEnergy(State s)
	{
		Ship ship = s.ship;
		int amount = ship.baseEnergy + ship.Get(Status.energyNextTurn) - ship.Get(Status.energyLessNextTurn);
		// A binary star's flip before this turn: one more on a good turn, one less on a bad one
		// (the first turn's extra comes with the star's own first flip).
		if (turn > 0 && modifier is MBinaryStar binaryStar)
		{
			amount += binaryStar.isGood ? 1 : -1;
		}
		// Read once at each turn's start: the next-turn statuses are used up here.
		ship.Set(Status.energyNextTurn, 0);
		ship.Set(Status.energyLessNextTurn, 0);
		return Math.Max(0, amount);
	}

	public int GetDrawCount(State s)
	{
		Ship ship = s.ship;
		int amount = ship.baseDraw + ship.Get(Status.drawNextTurn) - ship.Get(Status.drawLessNextTurn);
		ship.Set(Status.drawNextTurn, 0);
		ship.Set(Status.drawLessNextTurn, 0);
		return Math.Max(0, amount);
	}

	/// <summary>
	/// Draws cards from the draw pile into the hand; an empty draw pile is refilled with the
	/// shuffled discard. A full hand stops the draw.
	/// </summary>
	public void DrawCards(State s, int count)
	{
		for (int i = 0; i < count; i++)
		{
			if (hand.Count >= MAX_HAND)
			{
				break;
			}
			if (s.deck.Count == 0)
			{
				s.deck = discard.Shuffle(s.rngShuffle).ToList();
				discard.Clear();
			}
			if (s.deck.Count == 0)
			{
				break;
			}
			Card card = s.deck[0];
			s.deck.RemoveAt(0);
			card.pos = new Vec(-Card.SIZE.x, G.screenSize.y);
			hand.Add(card);
			card.OnDraw(s, this);
		}
	}

	public void SendCardToDiscard(Card card)
	{
		discard.Add(card);
	}

	public void SendCardToExhaust(Card card)
	{
		exhausted.Add(card);
	}

	/// <summary>
	/// Plays a card from the hand: pays its cost and queues its actions; the card then goes to
	/// the discard, the exhaust pile, the draw pile (recycle), stays in hand (infinite) or is gone
	/// (single use). Returns false when the card can't be played now.
	/// </summary>
	public bool TryPlayCard(State s, Card card)
	{
		CardData data = card.GetDataWithOverrides(s);
		int handPosition = hand.IndexOf(card);
		if (handPosition < 0 || data.unplayable || data.cost > energy)
		{
			return false;
		}
		energy -= data.cost;
		hand.Remove(card);
		List<CardAction> actions = card.GetActionsOverridden(s, this);
		// Disabled actions (the side a flop turned off) show on the card but don't run.
		Queue(actions.Where((CardAction a) => !a.disabled));
		cardsPlayedThisTurn++;
		if (data.infinite)
		{
			hand.Insert(handPosition, card);
		}
		else if (data.singleUse)
		{
			s.RemoveCardFromWhereverItIs(card.uuid);
		}
		else if (data.exhaust)
		{
			SendCardToExhaust(card);
		}
		else if (data.recycle)
		{
			s.deck.Add(card);
		}
		else
		{
			SendCardToDiscard(card);
		}
		foreach (Card other in hand.ToList())
		{
			if (other != card)
			{
				other.OnOtherCardPlayedWhileThisWasInHand(s, this, hand.IndexOf(other));
			}
		}
		Audio.Play(Event.CardHandling);
		return true;
	}

	public void Queue(CardAction? action)
	{
		if (action != null)
		{
			actionQueue.Queue(action);
		}
	}

	public void Queue(IEnumerable<CardAction>? actions)
	{
		if (actions != null)
		{
			actionQueue.Queue(actions.Where((CardAction a) => a != null));
		}
	}

	public void QueueImmediate(CardAction? action)
	{
		if (action != null)
		{
			actionQueue.QueueImmediate(action);
		}
	}

	public void QueueImmediate(IEnumerable<CardAction>? actions)
	{
		if (actions != null)
		{
			actionQueue.QueueImmediate(actions.Where((CardAction a) => a != null).ToList());
		}
	}

	/// <summary>
	/// Runs build with an empty queue and puts what it queued ahead of what was waiting, so the
	/// steps of a turn (which use Queue) run before anything already queued.
	/// </summary>
	public void QueueFront(Action build)
	{
		List<CardAction> waiting = actionQueue.actions;
		actionQueue.actions = new List<CardAction>();
		build();
		actionQueue.actions.AddRange(waiting);
	}

	/// <summary>
	/// Destroys the midrow object at x (playerDidIt: the player's side destroyed it): its burst,
	/// then what its destruction does.
	/// </summary>
	public void DestroyDroneAt(State s, int x, bool playerDidIt)
	{
		if (!stuff.TryGetValue(x, out StuffBase? thing))
		{
			return;
		}
		stuff.Remove(x);
		thing.DoDestroyedEffect(s, this);
		QueueImmediate(thing.GetActionsOnDestroyed(s, this, playerDidIt, x));
		Audio.Play(Event.Hits_DroneCollision);
	}

	/// <summary>
	/// Gives the enemy its next intents: its decision's actions (moves) are queued and its
	/// intents are put on the parts they name.
	/// </summary>
	public void SetEnemyIntents(State s)
	{
		foreach (Part part in otherShip.parts)
		{
			part.intent = null;
		}
		if (otherShip.hull <= 0 || otherShip.ai == null)
		{
			return;
		}
		EnemyDecision decision = otherShip.ai.PickNextIntent(s, this, otherShip);
		Queue(decision.actions);
		if (decision.intents == null)
		{
			return;
		}
		foreach (Intent intent in decision.intents)
		{
			Part? part = intent.key != null ? otherShip.GetPart(intent.key) : (intent.fromX is int x ? otherShip.GetPartAtLocalX(x) : null);
			if (part != null)
			{
				part.intent = intent;
			}
		}
	}

	/// <summary>
	/// The player may play cards and move: their turn, nothing running, no screen over the fight
	/// and both ships still in it.
	/// </summary>
	public bool PlayerCanAct(State s)
	{
		return isPlayerTurn && currentCardAction == null && actionQueue.actions.Count == 0 && routeOverride == null && endTimer == null && introTimer >= INTRO_DURATION && s.ship.hull > 0 && otherShip.hull > 0;
	}

	public bool IsOver(State s) => s.ship.hull <= 0 || otherShip.hull <= 0 || otherShip.escapeTimer.HasValue || s.ship.escapeTimer.HasValue;

	/// <summary>
	/// Advances the fight one frame: the intro, the ships, the AI, the middle row's animation,
	/// the action queue, and the end.
	/// </summary>
	public void Update(G g)
	{
		State s = g.state;
		introTimer += g.dt;
		lowPriorityCooldown = Math.Max(0.0, lowPriorityCooldown - g.dt);
		s.ship.Update(g, enableParticles: true);
		otherShip.Update(g);
		otherShip.ai?.Update(g, s, this, otherShip);
		foreach (Ship ship in new[] { s.ship, otherShip })
		{
			if (ship.escapeTimer.HasValue)
			{
				ship.escapeTimer += g.dt;
			}
		}
		foreach (StuffBase thing in stuff.Values)
		{
			thing.xLerped = Mutil.MoveTowards(thing.xLerped, thing.x, g.dt * 10.0);
			thing.yAnimation = Math.Min(1.0, thing.yAnimation + g.dt * 4.0);
		}
		foreach (StuffBase thing in stuffOutro)
		{
			thing.yAnimation += g.dt * 30.0;
		}
		stuffOutro.RemoveAll((StuffBase t) => t.GetIsDoneAnimatingAsExtraStuff());
		foreach (FX f in fx)
		{
			f.Update(g);
		}
		fx.RemoveAll((FX f) => f.IsDone());
		if (introTimer >= INTRO_DURATION && routeOverride == null)
		{
			RunActions(g);
		}
		if (IsOver(s))
		{
			endTimer = (endTimer ?? 0.0) + g.dt;
			// An action still running holds the end (the alternate death plays out this way).
			if (endTimer >= END_DURATION && routeOverride == null && currentCardAction == null && ExplosionOver(s.ship) && ExplosionOver(otherShip))
			{
				End(g);
			}
		}
	}

	/// <summary>
	/// Runs the queue: the current action counts down its timer; when it is done the next one
	/// begins. Actions that finish at once (timer 0) run in the same frame.
	/// </summary>
	public void RunActions(G g)
	{
		State s = g.state;
		for (int guard = 0; guard < 1000; guard++)
		{
			if (currentCardAction != null)
			{
				currentCardAction.Update(g, s, this);
				if (currentCardAction.timer > 0.0 && !(actionQueue.actions.Count == 0 && currentCardAction.CanSkipTimerIfLastEvent()))
				{
					return;
				}
				currentCardAction = null;
			}
			if (routeOverride != null)
			{
				return;
			}
			CardAction? next = actionQueue.Dequeue();
			if (next == null)
			{
				return;
			}
			if (IsOver(s) && next.canRunAfterKill != true && !(next is AEscape))
			{
				continue;
			}
			// An action with a shard cost runs only if the player can pay it (attacks pay their own).
			if (next.shardcost is int shardCost && next is not AAttack)
			{
				if (s.ship.Get(Status.shard) < shardCost)
				{
					continue;
				}
				s.ship.Add(Status.shard, -shardCost);
			}
			currentCardAction = next;
			s.storyVars.damageDealtToEnemyThisAction = 0;
			Route? route = next.BeginOrRouteHelper(g, s, this);
			if (route != null)
			{
				routeOverride = route;
			}
		}
	}

	private static bool ExplosionOver(Ship ship) => ship.hull > 0 || ship.deathProgress >= 1.0;

	/// <summary>
	/// The fight is over: the cards go back to the deck (not the temporary ones), the ship's
	/// fight statuses clear, and the run goes on: to the map with the rewards of a win, or to
	/// the run's end when the player's ship is gone.
	/// </summary>
	public void End(G g)
	{
		State s = g.state;
		foreach (Card card in hand.Concat(discard).Concat(exhausted))
		{
			if (!card.GetDataWithOverrides(s).temporary)
			{
				s.deck.Add(card);
			}
		}
		s.deck.RemoveAll((Card card) => card.GetDataWithOverrides(s).temporary);
		hand.Clear();
		discard.Clear();
		exhausted.Clear();
		s.ship.ResetAfterCombat();
		PFX.Clear();
		if (s.ship.hull <= 0)
		{
			RunSummary.EndRun(g, won: false);
			return;
		}
		g.CloseRoute(this);
	}

	public override bool CanBeDeadHere() => true;

	public override bool GetShowCornerMenu() => routeOverride?.GetShowCornerMenu() ?? true;

	public override MusicState? GetMusic(G g)
	{
		if (otherShip.ai?.GetMusicState(g.state) is MusicState state)
		{
			return state;
		}
		return new MusicState
		{
			scene = otherShip.ai?.GetSong(g.state) ?? Song.SelfDefense,
			combat = IsOver(g.state) ? 0.0 : 1.0
		};
	}

	public override void Render(G g)
	{
		State s = g.state;
		Update(g);
		Vec cam = Camera(g);
		bg.Render(g, s.time, cam - CAMERA);
		DrawWalls(cam);
		Vec playerPos = s.ship.GetWorldPos(s, this);
		Vec enemyPos = otherShip.GetWorldPos(s, this);
		otherShip.DrawShipUnder(g, cam, enemyPos);
		s.ship.DrawShipUnder(g, cam, playerPos);
		foreach (StuffBase thing in stuff.Values.Concat(stuffOutro).ToList())
		{
			thing.Render(g, cam + new Vec(thing.x * 16.0, MIDROW_Y));
		}
		foreach (FX f in fx)
		{
			f.Render(g, cam);
		}
		otherShip.DrawShipOver(g, cam, enemyPos);
		s.ship.DrawShipOver(g, cam, playerPos);
		PFX.Render(PFX.combatAdd, g, cam);
		bg.RenderOverShips(g, s.time, cam - CAMERA);
		PFX.Render(PFX.screenSpaceAlpha, g, Vec.Zero);
		PlayerScreenDamage.Render(g);
		otherShip.RenderShipUI(g, new Vec(cam.x, cam.y + enemyPos.y - 32.0), "enemy");
		s.ship.RenderShipUI(g, new Vec(cam.x, cam.y + playerPos.y - 4.0), "player");
		RenderMidrowUI(g, cam);
		RenderHUD(g);
		routeOverride?.Render(g);
	}

	private void DrawWalls(Vec cam)
	{
		if (bg.GetDrawsOwnWalls())
		{
			return;
		}
		foreach ((int? x, bool forcefield) in new[] { (leftWall, false), (rightWall, false), (leftForcefield, true), (rightForcefield, true) })
		{
			if (x is int wx)
			{
				Color color = forcefield ? Colors.healthBarShield.fadeAlpha(0.6) : (wallDamage is int d && d > 0 ? Colors.redd : Colors.textFaint);
				Draw.Rect(cam.x + wx * 16.0 - 1.0, 0.0, 2.0, G.screenSize.y - 70.0, color);
			}
		}
	}

	private void RenderMidrowUI(G g, Vec cam)
	{
		foreach (StuffBase thing in stuff.Values.ToList())
		{
			Box box = g.Push(null, new Rect(cam.x + thing.x * 16.0, cam.y + MIDROW_Y, 16.0, 16.0));
			if (box.IsHover())
			{
				g.tooltips.Add(box.rect.xy + new Vec(18.0, 0.0), thing.GetTooltips());
			}
			g.Pop();
		}
	}

	/// <summary>
	/// The player's controls: energy, piles, the hand, the move buttons and the end-turn button;
	/// the fight's modifier; the result at the end.
	/// </summary>
	private void RenderHUD(G g)
	{
		State s = g.state;
		bool canAct = PlayerCanAct(s);
		Draw.Rect(4.0, 216.0, 26.0, 18.0, Colors.black.fadeAlpha(0.8));
		Draw.Text($"{energy}/{s.ship.baseEnergy}", 17.0, 222.0, null, Colors.textBold, null, null, null, TAlign.Center);
		Draw.Text(Loc.T("combat.drawPile", "Draw {0}", s.deck.Count), 4.0, 240.0, null, Colors.textMain);
		Draw.Text(Loc.T("combat.discardPile", "Discard {0}", discard.Count), 4.0, 250.0, null, Colors.textMain);
		if (exhausted.Count > 0)
		{
			Draw.Text(Loc.T("combat.exhaustPile", "Exhaust {0}", exhausted.Count), 4.0, 260.0, null, Colors.textFaint);
		}
		RenderHand(g, canAct);
		isHoveringMove = 0;
		isHoveringDroneMove = 0;
		if (canAct && s.ship.Get(Status.evade) > 0)
		{
			RenderMoveButton(g, -1, UK.combat_move, ref isHoveringMove, "combat.moveLeft", "<");
			RenderMoveButton(g, 1, UK.combat_move, ref isHoveringMove, "combat.moveRight", ">");
		}
		if (canAct && s.ship.Get(Status.droneShift) > 0 && stuff.Count > 0)
		{
			RenderMoveButton(g, -1, UK.combat_droneMove, ref isHoveringDroneMove, "combat.droneMoveLeft", "<<");
			RenderMoveButton(g, 1, UK.combat_droneMove, ref isHoveringDroneMove, "combat.droneMoveRight", ">>");
		}
		SharedArt.ButtonText(g, new Vec(422.0, 216.0), UK.combat_endTurn, Loc.T("combat.endTurn", "END TURN"), null, null, !canAct, canAct ? this : null, width: 54.0);
		if (modifier != null)
		{
			Box box = g.Push(null, new Rect(4.0, 22.0, 60.0, 10.0));
			Draw.Text(modifier.Name(), 4.0, 24.0, null, Colors.keyword);
			if (box.IsHover())
			{
				g.tooltips.Add(new Vec(4.0, 34.0), modifier.GetTooltips(s, this));
			}
			g.Pop();
		}
		if (!isPlayerTurn && endTimer == null && introTimer >= INTRO_DURATION)
		{
			Draw.Text(Loc.T("combat.enemyTurn", "ENEMY TURN"), 240.0, 4.0, null, Colors.redd, null, null, null, TAlign.Center);
		}
		// An action holding the end (the alternate death) plays without the banner.
		if (endTimer.HasValue && currentCardAction == null)
		{
			string text = s.ship.hull <= 0 ? Loc.T("combat.defeat", "YOUR SHIP IS DESTROYED") : (otherShip.hull <= 0 ? Loc.T("combat.victory", "VICTORY") : Loc.T("combat.escaped", "THE FIGHT IS OVER"));
			Draw.Text(text, 240.0, 100.0, DB.stapler, Colors.textBold, null, null, null, TAlign.Center);
		}
	}

	private void RenderMoveButton(G g, int dir, UK kind, ref int hover, string key, string fallback)
	{
		State s = g.state;
		double shipCenter = Camera(g).x + s.ship.GetCombatCenter(g).x;
		// One row above the risen hand card: the drone buttons outside the ship's own.
		double x = dir * (s.ship.parts.Count * 8.0 + (kind == UK.combat_move ? 14.0 : 32.0)) + shipCenter - 8.0;
		double y = 168.0;
		Box box = SharedArt.ButtonText(g, new Vec(x, y), new UIKey(kind, dir), fallback, onMouseDown: this, width: 16.0);
		if (box.IsHover())
		{
			hover = 2;
			g.tooltips.Add(box.rect.xy + new Vec(0.0, 14.0), new TTText(Loc.T(key, fallback)));
		}
	}

	/// <summary>
	/// The hand's card under the mouse last frame: it rises to be read.
	/// </summary>
	private int? hoveredCard;

	private void RenderHand(G g, bool canAct)
	{
		State s = g.state;
		int n = hand.Count;
		double spacing = n <= 1 ? 0.0 : Math.Min(Card.SIZE.x + 2.0, 300.0 / (n - 1));
		double startX = 240.0 - (spacing * (n - 1) + Card.SIZE.x) / 2.0;
		int? nowHovered = null;
		// The risen card is drawn last, over its neighbours.
		foreach (int i in Enumerable.Range(0, n).OrderBy((int j) => hand[j].uuid == hoveredCard))
		{
			Card card = hand[i];
			bool hovered = hoveredCard == card.uuid;
			card.targetPos = new Vec(startX + i * spacing, hovered ? 186.0 : 200.0);
			card.pos = new Vec(Mutil.LerpDelta(card.pos.x, card.targetPos.x, 12.0, g.dt), Mutil.LerpDelta(card.pos.y, card.targetPos.y, 12.0, g.dt));
			bool playable = canAct && !card.GetDataWithOverrides(s).unplayable && card.GetDataWithOverrides(s).cost <= energy;
			if (card.Render(g, null, false, new UIKey(UK.card, card.uuid), this, hilight: hovered && playable, dim: !playable).IsHover())
			{
				nowHovered = card.uuid;
			}
		}
		hoveredCard = nowHovered;
	}

	public void OnMouseDown(G g, Box b)
	{
		State s = g.state;
		if (!b.key.HasValue || !PlayerCanAct(s))
		{
			return;
		}
		UIKey key = b.key.Value;
		switch (key.k)
		{
		case UK.card:
		{
			Card? card = hand.Find((Card c) => c.uuid == key.v);
			if (card != null && !TryPlayCard(s, card))
			{
				s.ship.shake += 0.5;
			}
			break;
		}
		case UK.combat_endTurn:
			Audio.Play(Event.Click);
			Queue(new AEndTurn());
			break;
		case UK.combat_move:
			if (s.ship.Get(Status.evade) > 0)
			{
				s.ship.Add(Status.evade, -1);
				Queue(new AMove { dir = key.v, targetPlayer = true });
			}
			break;
		case UK.combat_droneMove:
			if (s.ship.Get(Status.droneShift) > 0)
			{
				s.ship.Add(Status.droneShift, -1);
				Queue(new ADroneMove { dir = key.v });
			}
			break;
		}
	}
}
