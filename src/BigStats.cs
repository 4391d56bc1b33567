/// <summary>
/// Every run ever played, counted by crew: a combo key (the ship, then the crew's decks) leads to
/// its runs, wins and highest difficulty won. Kept in the savegame across runs; the logbook reads
/// it.
/// </summary>
public class BigStats
{
	public Dictionary<string, ComboStats> combos = new Dictionary<string, ComboStats>();

	/// <summary>
	/// Counts a finished run under its combo; a win also keeps the highest difficulty won at.
	/// </summary>
	public void RecordRun(RunSummary run)
	{
		string key = MakeComboKey(run.ship, run.decks);
		if (!combos.TryGetValue(key, out ComboStats? stats))
		{
			stats = combos[key] = new ComboStats();
		}
		stats.runs++;
		if (run.won)
		{
			stats.wins++;
			stats.maxDifficultyWin = Math.Max(stats.maxDifficultyWin ?? run.difficulty, run.difficulty);
		}
	}

	public static string MakeComboKey(string ship, IEnumerable<Deck> decks) => ship + ":" + MakeComboKeyJustChars(decks.Select((Deck d) => d.Key()));

	/// <summary>
	/// The crew's part of a combo key: the decks in enum order, joined by commas, so the same crew
	/// in any order gives the same key. Unknown character keys are left out.
	/// </summary>
	public static string MakeComboKeyJustChars(IEnumerable<string> charKeys) => string.Join(",", from k in charKeys
		select DeckFromKey(k) into d
		where d.HasValue
		select d.Value into d
		orderby d
		select d);

	/// <summary>
	/// The ship and the decks of a combo key; null when it is not one.
	/// </summary>
	public static (string ship, Deck[] decks)? ParseComboKey(string key)
	{
		int colonIndex = key.IndexOf(':');
		if (colonIndex < 0)
		{
			return null;
		}
		List<Deck> list = new List<Deck>();
		string chars = key.Substring(colonIndex + 1);
		if (chars.Length > 0)
		{
			foreach (string item in chars.Split(','))
			{
				if (!Enum.TryParse<Deck>(item, out var deck))
				{
					return null;
				}
				list.Add(deck);
			}
		}
		return (key.Substring(0, colonIndex), list.Order().ToArray());
	}

	private static Deck? DeckFromKey(string key)
	{
		foreach (Deck deck in Enum.GetValues<Deck>())
		{
			if (deck.Key() == key || deck.ToString() == key)
			{
				return deck;
			}
		}
		return null;
	}
}
