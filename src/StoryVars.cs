/// <summary>
/// What the story and the rules remember: unlocks and seen story nodes (kept across runs), the
/// run's tags and counters, and the fight's and turn's counters that dialogue and cards check.
/// </summary>
public class StoryVars
{
	public enum SpikeNames
	{
		spike,
		george,
		spiketwo
	}

	public HashSet<Deck> unlockedChars = new HashSet<Deck>
	{
		Deck.dizzy,
		Deck.riggs,
		Deck.peri,
		Deck.goat,
		Deck.eunice,
		Deck.hacker
	};

	/// <summary>
	/// How far each crew member's memories have been unlocked, by runs won with them.
	/// </summary>
	public Dictionary<Deck, int> memoryUnlockLevel = new Dictionary<Deck, int>();

	public int runCount;

	public int winCount;

	/// <summary>
	/// Keys of every card ever owned (the logbook counts them).
	/// </summary>
	public HashSet<string> cardsOwned = new HashSet<string>();

	public HashSet<string> visitedNodes = new HashSet<string>();

	public Dictionary<string, int> visitedNodesCount = new Dictionary<string, int>();

	public SpikeNames spikeName;

	/// <summary>
	/// The crew's answer to the knight's challenge of a duel (AKnightHonor).
	/// </summary>
	public bool knightAcceptedADuel;

	public HashSet<string> oncePerRunTags = new HashSet<string>();

	public HashSet<string> oncePerCombatTags = new HashSet<string>();

	public HashSet<string> namedDronesSpawned = new HashSet<string>();

	public string? lastNamedDroneSpawned;

	public int hullDamageTakenThisRun;

	public int combatTurnsThisRun;

	public bool turnStart;

	public bool damageHasBeenDealt;

	public int damageDealtToPlayerThisTurn;

	public int damageDealtToEnemyThisTurn;

	public int damageDealtToEnemyThisAction;

	public int damageBlockedByPlayerArmorThisTurn;

	public int damageBlockedByEnemyArmorThisTurn;

	public bool playerJustPiercedEnemyArmor;

	public bool playerJustShotASoccerBall;

	public bool goingToOverheat;

	public bool wasGoingToOverheatButStopped;

	public HashSet<Status> statusesPlayerGainedThisTurn = new HashSet<Status>();

	public HashSet<Status> statusesEnemyGainedThisTurn = new HashSet<Status>();

	public List<Deck> GetUnlockedChars() => unlockedChars.OrderBy((Deck d) => d).ToList();

	public void UnlockChar(Deck deck)
	{
		unlockedChars.Add(deck);
	}

	/// <summary>
	/// A new run forgets the last run's tags and counters; unlocks and seen nodes stay.
	/// </summary>
	public void ResetForNewRun()
	{
		runCount++;
		oncePerRunTags.Clear();
		namedDronesSpawned.Clear();
		lastNamedDroneSpawned = null;
		hullDamageTakenThisRun = 0;
		combatTurnsThisRun = 0;
		ResetAfterCombat();
	}

	/// <summary>
	/// After a fight: its tags and its turn's counters are dropped.
	/// </summary>
	public void ResetAfterCombat()
	{
		oncePerCombatTags.Clear();
		turnStart = false;
		damageHasBeenDealt = false;
		damageDealtToPlayerThisTurn = 0;
		damageDealtToEnemyThisTurn = 0;
		damageDealtToEnemyThisAction = 0;
		damageBlockedByPlayerArmorThisTurn = 0;
		damageBlockedByEnemyArmorThisTurn = 0;
		playerJustPiercedEnemyArmor = false;
		playerJustShotASoccerBall = false;
		goingToOverheat = false;
		wasGoingToOverheatButStopped = false;
		statusesPlayerGainedThisTurn.Clear();
		statusesEnemyGainedThisTurn.Clear();
	}
}
