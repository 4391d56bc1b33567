using CobaltCore;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// The logbook: opened from the main menu, its per-character counts and won crews read from
/// bigStats, and closing it.
/// </summary>
public class LogbookTests
{
	private static LogBook Open(G g, MainMenu menu)
	{
		TestGame.Frame(g);
		TestGame.Click(g, new UIKey(UK.menu_item, 2));
		LogBook book = Assert.IsType<LogBook>(menu.subRoute);
		TestGame.Frame(g);
		return book;
	}

	[Fact]
	public void OpensFromTheMenuAndBackOrEscapeCloseIt()
	{
		G g = new G();
		MainMenu menu = new MainMenu();
		g.metaRoute = menu;
		Open(g, menu);
		TestGame.Click(g, UK.logbook_back);
		Assert.Null(menu.subRoute);
		Assert.Same(menu, g.metaRoute);
		Open(g, menu);
		Input.fakeKeys.Add(Keys.Escape);
		TestGame.Frame(g);
		Assert.Null(menu.subRoute);
		Assert.Same(menu, g.metaRoute);
	}

	[Fact]
	public void CountsRunsAndWinsPerCharacterAndLightsTheCrewsThatWon()
	{
		G g = new G();
		BigStats stats = g.state.bigStats;
		stats.combos[BigStats.MakeComboKey("artemis", [Deck.dizzy, Deck.riggs, Deck.peri])] = new ComboStats { runs = 3, wins = 1, maxDifficultyWin = 1 };
		// The same crew in another order and on another ship: one crew for the logbook.
		stats.combos[BigStats.MakeComboKey("ares", [Deck.peri, Deck.dizzy, Deck.riggs])] = new ComboStats { runs = 2, wins = 2, maxDifficultyWin = 3 };
		stats.combos[BigStats.MakeComboKey("artemis", [Deck.dizzy, Deck.goat, Deck.eunice])] = new ComboStats { runs = 4 };
		stats.combos["not a combo key"] = new ComboStats { runs = 100, wins = 100 };
		MainMenu menu = new MainMenu();
		g.metaRoute = menu;
		LogBook book = Open(g, menu);
		Assert.Equal(9, book.perCharStats[Deck.dizzy].runs);
		Assert.Equal(3, book.perCharStats[Deck.dizzy].wins);
		Assert.Equal(5, book.perCharStats[Deck.riggs].runs);
		Assert.Equal(4, book.perCharStats[Deck.goat].runs);
		Assert.Equal(0, book.perCharStats[Deck.goat].wins);
		Assert.Equal(0, book.perCharStats[Deck.hacker].runs);
		ComboStats won = Assert.Single(book.byCharCombo).Value;
		Assert.Equal(5, won.runs);
		Assert.Equal(3, won.maxDifficultyWin);
		int n = g.state.storyVars.GetUnlockedChars().Count;
		Assert.Equal((n - 1) * (n - 2) / 2, book.possibleCombos[Deck.dizzy].Count);
		// The won crew is among each member's possible crews, so its bar is lit in their rows.
		foreach (Deck d in new[] { Deck.dizzy, Deck.riggs, Deck.peri })
		{
			Assert.Single(book.possibleCombos[d].Keys, k => book.byCharCombo.ContainsKey(k));
		}
		Assert.Empty(book.possibleCombos[Deck.goat].Keys.Where(k => book.byCharCombo.ContainsKey(k)));
	}
}
