/*
 * Drives the debug Editor's two screenshot tasks by pressing its buttons and then running its draw
 * or task loop frame by frame. The enemy pass is checked against EnemyScreenshotTask.Enemies, both
 * in the order it fights and in leaving the serialized run state unchanged. The locale task is
 * given a short queue and must visit each locale and then return to "en". Screenshot folders the
 * locale task writes to the desktop are deleted afterwards.
 */
using CobaltCore;
using Microsoft.Xna.Framework;

/// <summary>
/// The debug editor's screenshot tasks: the enemy pass over every enemy not kept from screenshots,
/// and the locale task over the locales in order.
/// </summary>
public class DebugTests
{
	/// <summary>
	/// Imitates a mouse-down on editor button number button: 1 starts the enemy pass and 0 the
	/// locale task.
	/// </summary>
	private static void Press(G g, Editor e, int button) => e.OnMouseDown(g, new Box { key = new UIKey(UK.editor_button, button) });

	[Fact]
	public void TheEnemyPassFightsEachEnemyNotOmittedInNameOrderThenRestoresTheRun()
	{
		List<Type> enemies = EnemyScreenshotTask.Enemies();
		Assert.Contains(typeof(SimpleMissiler), enemies);
		Assert.DoesNotContain(typeof(TheCobaltV2), enemies);
		Assert.DoesNotContain(typeof(FinaleFrienemy), enemies);
		Assert.DoesNotContain(typeof(InvisiblePlaceholder), enemies);
		Assert.DoesNotContain(typeof(AI), enemies);
		Assert.Equal(enemies.OrderBy(t => t.Name), enemies);
		G g = new G();
		g.state.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, 3);
		// A JSON snapshot of the run, taken before the pass, is compared with one taken afterwards
		// to show the run was restored.
		string before = Newtonsoft.Json.JsonConvert.SerializeObject(g.state, JSONSettings.settings);
		Editor e = new Editor();
		g.e = e;
		Press(g, e, 1);
		List<Type> fought = new List<Type>();
		for (int i = 0; i < 5000; i++)
		{
			e.DrawEditor(g, new GameTime(), true);
			if (e.enemyTask == null)
			{
				break;
			}
			// Each AI type is recorded once per fight, because the same combat spans many frames.
			if (g.state.route is Combat c && fought.LastOrDefault() != c.otherShip.ai.GetType())
			{
				fought.Add(c.otherShip.ai.GetType());
			}
			TestGame.Frame(g, 0.5);
		}
		Assert.Null(e.enemyTask);
		Assert.Equal(enemies, fought);
		Assert.Equal(before, Newtonsoft.Json.JsonConvert.SerializeObject(g.state, JSONSettings.settings));
	}

	[Fact]
	public void TheLocaleTaskSwitchesToEachLocaleInTurnThenBack()
	{
		G g = new G();
		Editor e = new Editor();
		g.e = e;
		Press(g, e, 0);
		Assert.Equal(DB.locales, e.localeTask.queue);
		Assert.Equal("en", DB.locales[0]);
		// A three-locale queue replaces the full list so the loop ends within 10 iterations.
		LocaleScreenshotTask task = e.localeTask = new LocaleScreenshotTask { queue = new Queue<string>(["en", "zz", "yy"]) };
		List<string> seen = new List<string>();
		try
		{
			for (int i = 0; i < 10 && e.localeTask != null; i++)
			{
				e.RunTasks(g);
				TestGame.Frame(g);
				seen.Add(DB.currentLocale.locale);
			}
			Assert.True(task.IsDone());
			Assert.Null(e.localeTask);
			Assert.Equal(new[] { "en", "zz", "yy", "en" }, seen);
			Assert.Equal("en", g.settings.locale);
		}
		finally
		{
			// Runs even when an assertion fails, deleting each desktop folder whose name ends in
			// "_" plus the task's name.
			string desktop = Path.Combine(".", Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
			foreach (string shots in Directory.Exists(desktop) ? Directory.GetDirectories(desktop, "*_" + task.name) : [])
			{
				Directory.Delete(shots, true);
			}
		}
	}
}
