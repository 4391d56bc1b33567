/*
 * Saves and reloads through the game's own paths. A run quit from the main menu must serialize the
 * same after a fresh G loads it, and Continue must resume the same fight. Storage is checked at
 * the byte level for gzip, a failed write and leftover temp files. The settings and locale files
 * are written by hand first, so their loading is what is tested.
 */
using System.IO.Compression;
using Newtonsoft.Json;

/// <summary>
/// The savegame (a run in progress quit and continued), Storage's gzip and temp-file writes, the
/// settings file, and switching the locale between frames.
/// </summary>
public class SaveTests
{
	/// <summary>
	/// Serializes with the game's own JSON settings, so comparing two strings compares the saved
	/// fields.
	/// </summary>
	private static string Json(object o) => JsonConvert.SerializeObject(o, JSONSettings.settings);

	[Fact]
	public void ARunQuitMidFightComesBackEqualAndContinueResumesIt()
	{
		G g = new G();
		g.state.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 1, 99);
		g.state.ChangeRoute(() => Combat.Make(g.state, new SimpleMissiler()));
		for (int i = 0; i < 40; i++)
		{
			TestGame.Frame(g, 0.1);
		}
		Combat fight = Assert.IsType<Combat>(g.state.route);
		Assert.NotEmpty(fight.hand);
		// The new route was saved on the frame it came.
		Assert.IsType<Combat>(State.Load().route);
		// Hull is changed after the first save, so the later match shows that clicking menu item 3
		// wrote a new save.
		g.state.ship.hull = 3;
		g.metaRoute = new MainMenu();
		TestGame.Frame(g);
		TestGame.Click(g, new UIKey(UK.menu_item, 3));
		string before = Json(g.state);

		G next = new G();
		next.LoadSavegameOnStartup();
		Assert.Equal(before, Json(next.state));
		MainMenu menu = new MainMenu();
		next.metaRoute = menu;
		TestGame.Frame(next);
		TestGame.Click(next, new UIKey(UK.menu_item, 1));
		Assert.Null(next.metaRoute);
		Combat resumed = Assert.IsType<Combat>(next.CurrentRoute());
		// The resumed hand holds the same cards in the same order, matched by uuid.
		Assert.Equal(fight.hand.Select(c => c.uuid), resumed.hand.Select(c => c.uuid));
		Assert.Equal(3, next.state.ship.hull);
		Assert.IsType<SimpleMissiler>(resumed.otherShip.ai);
		Assert.Equal(g.state.deck.Count, next.state.deck.Count);
		Assert.Equal(g.state.map.nodes.Count, next.state.map.nodes.Count);
		TestGame.Frame(next);
		Assert.Same(resumed, next.state.route);
	}

	[Fact]
	public void StorageGzipsDotGzAndKeepsTheOldFileWhenAWriteFails()
	{
		string name = "storage-test-" + Guid.NewGuid() + ".json.gz";
		Storage.Save(new Settings { locale = "de" }, name);
		byte[] bytes = File.ReadAllBytes(Storage.SavePath(name));
		// A gzip stream starts with the bytes 1f 8b.
		Assert.Equal(new byte[] { 0x1f, 0x8b }, bytes.Take(2));
		using (StreamReader reader = new StreamReader(new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress)))
		{
			Assert.Contains("\"de\"", reader.ReadToEnd());
		}
		// Broken's getter throws during serialization. The load after it still reads de, so the
		// file from the earlier save is kept.
		Assert.ThrowsAny<Exception>(() => Storage.Save(new Broken(), name));
		Assert.Equal("de", Storage.Load<Settings>(name).locale);
		// Dropping .gz from the name gives plain JSON, and no .tmp file is left beside it.
		Storage.Save(new Settings { locale = "fr" }, "plain-" + name[..^3]);
		Assert.StartsWith("{", File.ReadAllText(Storage.SavePath("plain-" + name[..^3])));
		Assert.False(File.Exists(Storage.SavePath("plain-" + name[..^3]) + ".tmp"));
	}

	private class Broken
	{
		public string first = "written";

		/// <summary>
		/// The serializer reads this getter, which throws.
		/// </summary>
		public string Fails => throw new InvalidOperationException("mid-write");
	}

	[Fact]
	public void SettingsFileEditsHoldAtTheNextStart()
	{
		Directory.CreateDirectory(Storage.SavePath());
		File.WriteAllText(Storage.SavePath(Settings.FILE), "{\"locale\":\"zz\",\"fullscreen\":true,\"highResFont\":true,\"reduceMotion\":true}");
		Settings s = Settings.LoadOrNew();
		Assert.Equal(("zz", true, true, true), (s.locale, s.fullscreen, s.highResFont, s.reduceMotion));
		s.locale = "en";
		s.Save();
		Assert.Equal("en", Settings.LoadOrNew().locale);
		// Fields that were not changed, such as fullscreen, keep their file values after the save.
		Assert.True(Settings.LoadOrNew().fullscreen);
	}

	[Fact]
	public void ChangeLocaleQueuedOnGSwitchesTheTextBetweenFramesWithEnglishFallback()
	{
		string dir = DB.ContentPath("Locales", "zz");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "menu.json"), "{\"mainMenu.newRun\":\"ZZ NEW\"}");
		G g = new G();
		try
		{
			g.queue.Add(new GChangeLocale { locale = "zz" });
			// The change is only queued, so text stays English until the next frame runs it.
			Assert.Equal("New Run", Loc.T("mainMenu.newRun"));
			TestGame.Frame(g);
			Assert.Equal("zz", DB.currentLocale.locale);
			Assert.Equal("zz", g.settings.locale);
			Assert.Equal("ZZ NEW", Loc.T("mainMenu.newRun"));
			// Quit has no entry in the zz file and comes from English. An unknown key returns the
			// given fallback.
			Assert.Equal("Quit", Loc.T("mainMenu.quit"));
			Assert.Equal("fallback", Loc.T("no.such.key", "fallback"));
		}
		finally
		{
			// English is restored and the folder removed, since the current locale is static and
			// later tests read it.
			g.queue.Add(new GChangeLocale { locale = "en" });
			TestGame.Frame(g);
			Directory.Delete(dir, true);
		}
		Assert.Equal("New Run", Loc.T("mainMenu.newRun"));
	}
}
