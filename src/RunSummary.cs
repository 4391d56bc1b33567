/// <summary>
/// What a finished run was: its ship, crew, difficulty and whether it was won. Made at the run's
/// end, counted in bigStats.
/// </summary>
public class RunSummary
{
	public string ship = "";

	public List<Deck> decks = new List<Deck>();

	public int difficulty;

	public bool won;

	public static RunSummary Of(State s, bool won) => new RunSummary
	{
		ship = s.ship.key,
		decks = (from ch in s.characters
			where ch.deckType.HasValue && ch.deckType != Deck.colorless
			select ch.deckType!.Value).ToList(),
		difficulty = s.GetDifficulty(),
		won = won
	};

	/// <summary>
	/// Ends the run in progress: counts it in bigStats, saves what outlives it and returns to the
	/// main menu.
	/// </summary>
	public static void EndRun(G g, bool won)
	{
		State s = g.state;
		RunSummary run = Of(s, won);
		// After the alternate death the run counts for the ship and crew it had before.
		if (s.map is MapFinale { run: RunSummary before })
		{
			run.ship = before.ship;
			run.decks = before.decks;
		}
		s.bigStats.RecordRun(run);
		if (won)
		{
			s.storyVars.winCount++;
		}
		s.route = null;
		s.Save();
		g.metaRoute = new MainMenu();
	}
}
