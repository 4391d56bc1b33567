/*
 * Builds the new-run menu each frame and records the player's picks. Render draws the ship, crew
 * and difficulty buttons with this route as their click handler, so OnMouseDown reads each pressed
 * box's UIKey and updates shipKey, crew or difficulty. The start button stays disabled until
 * CanStart holds. Start checks CanStart again, hands a copy of the choices and a seed to
 * State.StartRun, and clears the meta route.
 */
using Microsoft.Xna.Framework.Input;

/// <summary>
/// The new run's choices: ship, crew and difficulty.
/// </summary>
public class NewRunOptions : Route, OnMouseDown
{
	/// <summary>
	/// CanStart needs exactly this many crew, and OnMouseDown stops adding once the crew reaches
	/// it.
	/// </summary>
	public const int CREW_SIZE = 3;

	/// <summary>
	/// Each difficulty turns on the rules of the ones before it: 1 harder events and enemies, 2
	/// harder elites, 3 harder bosses and enemies that get weird with it.
	/// </summary>
	public static List<(string locKey, string descKey, Color color)> difficulties = new List<(string, string, Color)>
	{
		("newRun.difficulty.0", "newRun.difficulty.0.desc", new Color("5ac85a")),
		("newRun.difficulty.1", "newRun.difficulty.1.desc", new Color("e0c040")),
		("newRun.difficulty.2", "newRun.difficulty.2.desc", new Color("e07030")),
		("newRun.difficulty.3", "newRun.difficulty.3.desc", new Color("e03050"))
	};

	/// <summary>
	/// Defaults to the first key in StarterShip.ships' enumeration order.
	/// </summary>
	public string shipKey = StarterShip.ships.Keys.First();

	public List<Deck> crew = new List<Deck>();

	/// <summary>
	/// Index into difficulties, set to the row of the clicked difficulty button.
	/// </summary>
	public int difficulty;

	/// <summary>
	/// The chosen ship as drawn here; remade when the choice changes.
	/// </summary>
	public Ship? previewShip;

	public override bool GetShowCockpit() => false;

	/// <summary>
	/// Clamps out-of-range values: 7 gives entry 3's colour, and -1 gives entry 0's.
	/// </summary>
	public static Color GetDifficultyColorLogbook(int difficulty) => difficulties[Math.Clamp(difficulty, 0, difficulties.Count - 1)].color;

	/// <summary>
	/// Also rejects a shipKey that is no longer in StarterShip.ships.
	/// </summary>
	public bool CanStart() => crew.Count == CREW_SIZE && StarterShip.ships.ContainsKey(shipKey);

	public override void Render(G g)
	{
		Draw.Fill(Colors.menuBg);
		Draw.Text(Loc.T("newRun.title", "NEW RUN"), 240.0, 8.0, null, Colors.textBold, null, null, null, TAlign.Center);
		Draw.Text(Loc.T("newRun.ship", "SHIP"), 12.0, 24.0, null, Colors.textFaint);
		List<string> ships = StarterShip.ships.Keys.ToList();
		for (int i = 0; i < ships.Count; i++)
		{
			SharedArt.ButtonText(g, new Vec(12.0, 34 + i * 20), new UIKey(UK.newRun_ship, i), Loc.T("ship." + ships[i] + ".name", ships[i].ToUpperInvariant()), null, null, false, this, null, null, null, null, false, false, ships[i] == shipKey, false, null, null, null, null, 0, 70.0);
		}
		// Rebuilt only when the chosen ship changes. Drawing a deep copy means the preview's
		// updates never act on the starter entry itself.
		if (previewShip == null || previewShip.key != shipKey)
		{
			previewShip = Mutil.DeepCopy(StarterShip.ships[shipKey].ship);
		}
		previewShip.Update(g);
		// Shifts left 8 pixels per part, so a five-part ship is drawn at x 160.
		previewShip.DrawShip(g, Vec.Zero, new Vec(200.0 - previewShip.parts.Count * 8.0, 80.0));
		Draw.Text(Loc.T("newRun.crew", "CREW ({0}/{1})", crew.Count, CREW_SIZE), 12.0, 144.0, null, Colors.textFaint);
		List<Deck> unlocked = g.state.storyVars.GetUnlockedChars();
		for (int i = 0; i < unlocked.Count; i++)
		{
			Deck d = unlocked[i];
			Color color = DB.decks.TryGetValue(d, out DeckDef? def) ? def.color : Colors.textMain;
			// Four buttons per row, 74 pixels apart: the fifth unlocked character goes to (12,
			// 174).
			SharedArt.ButtonText(g, new Vec(12 + i % 4 * 74, 154 + i / 4 * 20), new UIKey(UK.newRun_char, (int)d), Character.GetDisplayName(d, g.state).ToUpperInvariant(), color, null, false, this, null, null, null, null, false, false, crew.Contains(d), false, null, null, null, null, 0, 70.0);
		}
		Draw.Text(Loc.T("newRun.difficulty", "DIFFICULTY"), 320.0, 24.0, null, Colors.textFaint);
		for (int i = 0; i < difficulties.Count; i++)
		{
			SharedArt.ButtonText(g, new Vec(320.0, 34 + i * 20), new UIKey(UK.newRun_difficulty, i), Loc.T(difficulties[i].locKey), difficulties[i].color, null, false, this, null, null, null, null, false, false, i == difficulty, false, null, null, null, Loc.T(difficulties[i].descKey), 0, 100.0);
		}
		SharedArt.ButtonText(g, new Vec(12.0, 240.0), UK.newRun_back, Loc.T("newRun.back", "BACK"), null, null, false, this, null, null, null, null, false, false, false, false, Btn.B, null, null, null, 0, 60.0);
		if (Input.GetKeyDown(Keys.Escape))
		{
			g.CloseRoute(this);
		}
		SharedArt.ButtonText(g, new Vec(400.0, 240.0), UK.newRun_start, Loc.T("newRun.start", "START"), null, null, !CanStart(), this, null, null, null, null, false, false, false, false, null, null, null, null, 0, 68.0);
	}

	public void OnMouseDown(G g, Box b)
	{
		if (b.key is not UIKey key)
		{
			return;
		}
		Audio.Play(FSPRO.Event.Click);
		switch (key.k)
		{
		case UK.newRun_ship:
			// key.v is the button's index, in the same key order that Render listed the ships.
			shipKey = StarterShip.ships.Keys.ElementAt(key.v);
			break;
		case UK.newRun_char:
		{
			Deck d = (Deck)key.v;
			// If Remove succeeds, the deck is deselected. Otherwise it is added only while there
			// is room, so a fourth pick is ignored.
			if (!crew.Remove(d) && crew.Count < CREW_SIZE)
			{
				crew.Add(d);
			}
			break;
		}
		case UK.newRun_difficulty:
			difficulty = key.v;
			break;
		case UK.newRun_back:
			g.CloseRoute(this);
			break;
		case UK.newRun_start:
			// Each start takes a fresh seed from the unseeded generator.
			Start(g, (uint)Mutil.NextRandInt());
			break;
		}
	}

	/// <summary>
	/// Begins the run with the choices made and leaves the menu for it.
	/// </summary>
	public void Start(G g, uint seed)
	{
		// Repeats the button's check, so a call with an incomplete crew or an unknown ship does
		// nothing.
		if (!CanStart())
		{
			return;
		}
		// Passes a copy of crew, so later edits to this list don't reach the run.
		g.state.StartRun(shipKey, crew.ToList(), difficulty, seed);
		g.metaRoute = null;
	}
}
