public static class RunWinHelpers
{
	public static List<Choice> GetChoices(State s)
	{
		return s.characters.Select((Character ch) =>
		{
			Deck? deckType = ch.deckType;
			if (deckType.HasValue)
			{
				Deck a = deckType.GetValueOrDefault();
				// Offered only below memory level 3. Colorless never gets a choice, and shard only
				// at level 0.
				if (s.storyVars.memoryUnlockLevel.GetValueOrDefault(a) < 3)
				{
					if (a == Deck.colorless)
					{
						return null;
					}
					if (a == Deck.shard && s.storyVars.memoryUnlockLevel.GetValueOrDefault(a) > 0)
					{
						return null;
					}
					return new Choice
					{
						label = $"<c={a.Key()}>{Character.GetDisplayName(a, s).ToUpperInvariant()}</c>.",
						key = ".runWin_" + a.Key(),
						actions = 
						{
							new ARunWinCharChoice
							{
								deck = a
							}
						}
					};
				}
			}
			// No deck type means no choice. These nulls are dropped below.
			return null;
		}).Where((Choice a) => a != null).Select((Choice a) => a).ToList();
	}
}
