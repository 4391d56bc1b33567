/// <summary>
/// The palette. Text tags such as &lt;c=keyword&gt; name these fields (see Draw.Text).
/// </summary>
public static class Colors
{
	public static Color white = new Color("ffffff");

	public static Color black = new Color("000000");

	public static Color textMain = new Color("c8d2e6");

	public static Color textBold = new Color("ffffff");

	public static Color textFaint = new Color("6a7592");

	public static Color textFightShopkeep = new Color("ffd27f");

	public static Color keyword = new Color("66c8ff");

	public static Color downside = new Color("ff6a6a");

	public static Color heal = new Color("5fe87f");

	public static Color hurt = new Color("ff4f4f");

	/// <summary>
	/// Combat draws walls that deal damage and the enemy-turn banner in this; harmless walls use
	/// textFaint.
	/// </summary>
	public static Color redd = new Color("ff2a2a");

	public static Color card = new Color("ffd966");

	public static Color status = new Color("c79bff");

	public static Color boldPink = new Color("ff7fd0");

	public static Color choiceBold = new Color("ffe9a8");

	public static Color damage = new Color("ff8a5c");

	public static Color attack = new Color("ff8a5c");

	public static Color hull = new Color("ff6a6a");

	public static Color faint = new Color("6a7592");

	public static Color drone = new Color("8fe0ff");

	public static Color artifact = new Color("ffb35c");

	public static Color trash = new Color("a0a0a0");

	public static Color defaultDust = new Color("8a8fa8");

	/// <summary>
	/// The only entry built from components instead of hex: black at 40% alpha, which ToMgColor
	/// premultiplies into a translucent shadow.
	/// </summary>
	public static Color shipShadow = new Color(0.0, 0.0, 0.0, 0.4);

	public static Color statusBorderColor = new Color("3b4a6b");

	public static Color healthBarBbg = new Color("1c1f2b");

	public static Color healthBarBorder = new Color("3b4a6b");

	public static Color healthBarHealth = new Color("e8474f");

	public static Color healthBarGhost = new Color("ffc0c0");

	public static Color healthBarHeal = new Color("5fe87f");

	/// <summary>
	/// Combat draws forcefields in this colour at 60% alpha.
	/// </summary>
	public static Color healthBarShield = new Color("5fb8ff");

	public static Color healthBarTempShield = new Color("a8e6ff");

	public static Color buttonBoxNormal = new Color("2a3350");

	public static Color buttonBoxHover = new Color("4a5a8a");

	public static Color menuBg = new Color("0b0e1a");

	/// <summary>
	/// Misses are cached as null too, so reflection resolves an unknown name only once.
	/// </summary>
	private static readonly Dictionary<string, Color?> byName = new Dictionary<string, Color?>();

	/// <summary>
	/// The colour a text tag names (a field here, a deck's colour, or "rrggbb"), or null for an
	/// unknown name. Text is drawn every frame, so each name is looked up once.
	/// </summary>
	public static Color? ByName(string name)
	{
		if (!byName.TryGetValue(name, out Color? color))
		{
			// The assignment stores the result and also yields it, so the first call returns the
			// same value later calls read.
			color = (byName[name] = Lookup(name));
		}
		return color;
	}

	/// <summary>
	/// Three tries in order: a public field of this class, then a Deck name that has a registered
	/// colour, then exactly six hex digits. For example, "keyword" hits the field and "ff8a5c"
	/// reaches the hex case. "#ff8a5c" and "ff8a5c80" both give null, since only six characters
	/// pass.
	/// </summary>
	private static Color? Lookup(string name) => (typeof(Colors).GetField(name)?.GetValue(null) as Color?)
		?? ((Enum.TryParse(name, out Deck deck) && DB.decks.TryGetValue(deck, out DeckDef? def)) ? def.color : (Color?)null)
		?? ((name.Length == 6 && name.All(Uri.IsHexDigit)) ? new Color(name) : (Color?)null);
}
