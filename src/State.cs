/// <summary>
/// The run and the progress that outlives it: saved as the savegame.
/// </summary>
public class State
{
	/// <summary>
	/// Every run's result by crew; outlives the run.
	/// </summary>
	public BigStats bigStats = new BigStats();

	public const string FILE = "Savegame.json.gz";

	/// <summary>
	/// The run's current place; null when no run is in progress.
	/// </summary>
	public Route? route;

	public double time;

	public double shake;

	/// <summary>
	/// A colour added over the screen, fading out each frame.
	/// </summary>
	public Color flash;

	public Ship ship = new Ship();

	public List<Card> deck = new List<Card>();

	public List<Character> characters = new List<Character>();

	public List<Artifact> artifacts = new List<Artifact>();

	public StoryVars storyVars = new StoryVars();

	public MapBase map = new MapFirst();

	/// <summary>
	/// Index into NewRunOptions.difficulties.
	/// </summary>
	public int difficulty;

	/// <summary>
	/// The run's seed: every random source below is an offshoot of it, so the same seed gives the
	/// same run.
	/// </summary>
	public uint seed;

	public Rand rngAi = new Rand();

	public Rand rngActions = new Rand();

	public Rand rngCardOfferings = new Rand();

	public Rand rngCurrentEvent = new Rand();

	public Rand rngScript = new Rand();

	public Rand rngShuffle = new Rand();

	public Rand rngZone = new Rand();

	/// <summary>
	/// Rewards waiting to be taken outside a fight (card and artifact offerings after a win); the
	/// map runs them one by one.
	/// </summary>
	public ActionQueue rewardsQueue = new ActionQueue();

	public void Update(G g)
	{
		time += g.dt;
		shake = Math.Max(0.0, shake - g.dt * 10.0);
		flash = flash.gain(Math.Max(0.0, 1.0 - g.dt * 5.0));
		map.age += g.dt;
		// A dead ship (its death animation played, where one plays) loses the run, unless the route
		// allows a dead ship.
		if (route != null && ship.hull <= 0 && (ship.deathProgress ?? 1.0) >= 1.0 && !route.CanBeDeadHere())
		{
			RunSummary.EndRun(g, won: false);
		}
	}

	public void AddShake(double amt = 1.0)
	{
		shake += amt;
	}

	/// <summary>
	/// Begins a new run: the chosen ship with its parts, artifacts and cards, the crew with their
	/// starter cards, the difficulty and the random sources from the seed; the boot sequence opens
	/// it, then the first zone follows its intro.
	/// </summary>
	public void StartRun(string shipKey, List<Deck> crew, int difficulty, uint seed)
	{
		StarterShip starter = StarterShip.ships[shipKey];
		this.difficulty = difficulty;
		SeedRandom(seed);
		ship = Mutil.DeepCopy(starter.ship);
		artifacts = starter.artifacts.Select(Mutil.DeepCopy).ToList();
		deck = starter.cards.Select((Card c) => c.CopyWithNewId()).ToList();
		characters = new List<Character>();
		foreach (Deck d in crew)
		{
			characters.Add(new Character
			{
				type = d.Key(),
				deckType = d
			});
			deck.AddRange(StarterDeck.starterSets[d].cards.Select((Card c) => c.CopyWithNewId()));
			artifacts.AddRange(StarterDeck.starterSets[d].artifacts.Select(Mutil.DeepCopy));
		}
		storyVars.ResetForNewRun();
		storyVars.cardsOwned.UnionWith(deck.Select((Card c) => c.Key()));
		rewardsQueue = new ActionQueue();
		EnterZone(MapBase.FirstZone());
		route = new Dialogue(this, ".bootSequence");
	}

	public void SeedRandom(uint seed)
	{
		this.seed = seed;
		Rand rand = new Rand(seed);
		rngAi = rand.Offshoot();
		rngActions = rand.Offshoot();
		rngCardOfferings = rand.Offshoot();
		rngCurrentEvent = rand.Offshoot();
		rngScript = rand.Offshoot();
		rngShuffle = rand.Offshoot();
		rngZone = rand.Offshoot();
	}

	/// <summary>
	/// Makes the zone's map and shows its intro; the map follows when the intro closes.
	/// </summary>
	public void EnterZone(MapBase newMap)
	{
		map = newMap;
		map.Populate(this, rngZone.Offshoot());
		route = new ZoneIntro();
	}

	public void ChangeRoute(Func<Route> makeRoute)
	{
		route = makeRoute();
	}

	/// <summary>
	/// Closing a place of the run goes back to its map; a won fight queues its rewards first.
	/// </summary>
	public void CloseRoute(G g, Route r)
	{
		// The boot sequence is over: the first zone's intro follows.
		if (r is Dialogue { bg: BGRunStart })
		{
			route = new ZoneIntro();
			return;
		}
		// The finale is won: the run ends once the win's dialogue closes.
		if (r is Dialogue && map is MapFinale { won: true })
		{
			RunSummary.EndRun(g, won: true);
			return;
		}
		if (r is Combat c)
		{
			storyVars.ResetAfterCombat();
			if (!c.noReward && c.otherShip.hull <= 0 && ship.hull > 0)
			{
				QueueRewards(map.GetCurrentBattleType());
			}
		}
		route = new MapRoute();
	}

	/// <summary>
	/// A fight's rewards: a card for every win, an artifact for an elite, a boss artifact for a
	/// boss, and for both the ship's hull gain (max hull and hull).
	/// </summary>
	public void QueueRewards(BattleType battleType)
	{
		rewardsQueue.Queue(new ACardOffering
		{
			amount = 3,
			battleType = battleType,
			canSkip = true
		});
		if (battleType == BattleType.Elite)
		{
			rewardsQueue.Queue(new AArtifactOffering
			{
				amount = (GetDifficulty() >= 2) ? 2 : 3,
				canSkip = true,
				limitPools = new List<ArtifactPool> { ArtifactPool.Common }
			});
			if (ship.hpGainFromEliteKills > 0)
			{
				rewardsQueue.Queue(new AHullMax { amount = ship.hpGainFromEliteKills, targetPlayer = true });
				rewardsQueue.Queue(new AHeal { healAmount = ship.hpGainFromEliteKills, targetPlayer = true });
			}
		}
		if (battleType == BattleType.Boss)
		{
			rewardsQueue.Queue(new AArtifactOffering
			{
				amount = 3,
				canSkip = false,
				limitPools = new List<ArtifactPool> { ArtifactPool.Boss }
			});
			if (ship.hpGainFromBossKills > 0)
			{
				rewardsQueue.Queue(new AHullMax { amount = ship.hpGainFromBossKills, targetPlayer = true });
				rewardsQueue.Queue(new AHeal { healAmount = ship.hpGainFromBossKills, targetPlayer = true });
			}
		}
	}

	/// <summary>
	/// Where an action run now should go: the fight's queue during a fight, else the rewards queue.
	/// </summary>
	public ActionQueue GetCurrentQueue()
	{
		if (route is Combat c)
		{
			return c.actionQueue;
		}
		return rewardsQueue;
	}

	public bool IsRunInProgress() => route != null;

	public int GetDifficulty() => difficulty;

	public bool GetHardEvents() => difficulty >= 1;

	public bool GetHarderEnemies() => difficulty >= 1;

	public bool GetHarderElites() => difficulty >= 2;

	public bool GetHarderBosses() => difficulty >= 3;

	public bool GetWeirdWithIt() => difficulty >= 3;

	public List<Artifact> EnumerateAllArtifacts() => artifacts.ToList();

	/// <summary>
	/// A crew member is missing while the ship carries its missing status.
	/// </summary>
	public bool CharacterIsMissing(Deck? deckType)
	{
		return deckType.HasValue && StatusMeta.deckToMissingStatus.TryGetValue(deckType.Value, out Status status) && ship.Get(status) > 0;
	}

	/// <summary>
	/// Removes the card from the deck, or during a fight from its hand, draw pile, discard or
	/// exhaust pile.
	/// </summary>
	public void RemoveCardFromWhereverItIs(int uuid)
	{
		deck.RemoveAll((Card c) => c.uuid == uuid);
		if (route is Combat c)
		{
			c.hand.RemoveAll((Card card) => card.uuid == uuid);
			c.discard.RemoveAll((Card card) => card.uuid == uuid);
			c.exhausted.RemoveAll((Card card) => card.uuid == uuid);
		}
	}

	/// <summary>
	/// The dialogue shown now: the route itself, or the one over the fight.
	/// </summary>
	public Dialogue? GetDialogue()
	{
		if (route is Dialogue d)
		{
			return d;
		}
		return (route as Combat)?.routeOverride as Dialogue;
	}

	public void Save()
	{
		Storage.Save(this, FILE);
	}

	public static State? Load() => Storage.Exists(FILE) ? Storage.LoadOrNew<State>(FILE) : null;
}
