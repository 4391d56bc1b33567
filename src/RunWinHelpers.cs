/// <summary>
/// Builds one run-win choice for each crew member whose deck memory unlock level is below 3, and
/// each choice queues an ARunWinCharChoice for that deck.
/// </summary>
public static class RunWinHelpers
{
	public static List<Choice> GetChoices(State s)
	{
		return s.characters.Select((Character ch) =>
		{
			Deck? deckType = ch.deckType;
			if (deckType.HasValue)
			{
				Deck deck = deckType.GetValueOrDefault();
				if (s.storyVars.memoryUnlockLevel.GetValueOrDefault(deck) < 3)
				{
					// Colorless never gets a choice; shard gets one only while its unlock level is
					// zero or below.
					if (deck == Deck.colorless)
					{
						return null;
					}
					if (deck == Deck.shard && s.storyVars.memoryUnlockLevel.GetValueOrDefault(deck) > 0)
					{
						return null;
					}
					return new Choice
					{
						label = $"<c={deck.Key()}>{Character.GetDisplayName(deck, s).ToUpperInvariant()}</c>.",
						key = ".runWin_" + deck.Key(),
						actions = 
						{
							new ARunWinCharChoice
							{
								deck = deck
							}
						}
					};
				}
			}
			return null;
		}).Where((Choice choice) => choice != null).Select((Choice choice) => choice).ToList();
	}
}
