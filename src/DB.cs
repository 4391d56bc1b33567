using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;

/// <summary>
/// The game's data, built once by the load queue: sprites, fonts, locales and the tables that the
/// rest of the game looks things up in.
/// </summary>
public static class DB
{
	/// <summary>
	/// Every card class by its name, read from the game's own classes.
	/// </summary>
	public static Dictionary<string, Type> cards = (from t in typeof(Card).Assembly.GetTypes()
		where t.IsSubclassOf(typeof(Card)) && !t.IsAbstract
		select t).ToDictionary((Type t) => t.Name);

	/// <summary>
	/// What each card class's CardMeta says (a default one where it has none), keyed by name.
	/// </summary>
	public static Dictionary<string, CardMeta> cardMetas = cards.ToDictionary((KeyValuePair<string, Type> kv) => kv.Key, delegate(KeyValuePair<string, Type> kv)
	{
		CardMeta meta = (CardMeta?)Attribute.GetCustomAttribute(kv.Value, typeof(CardMeta), inherit: false) ?? new CardMeta();
		meta.key = kv.Key;
		return meta;
	});

	/// <summary>
	/// Filled white discs by diameter in pixels (1 to 64), made at load: stars are drawn with them.
	/// </summary>
	public static Dictionary<int, Texture2D> circles = new Dictionary<int, Texture2D>();

	private static void MakeCircles(GraphicsDevice graphicsDevice)
	{
		for (int d = 1; d <= 64; d++)
		{
			Microsoft.Xna.Framework.Color[] data = new Microsoft.Xna.Framework.Color[d * d];
			double r = d / 2.0;
			for (int i = 0; i < d * d; i++)
			{
				double x = i % d + 0.5 - r;
				double y = i / d + 0.5 - r;
				data[i] = (x * x + y * y <= r * r) ? Microsoft.Xna.Framework.Color.White : Microsoft.Xna.Framework.Color.Transparent;
			}
			circles[d] = new Texture2D(graphicsDevice, d, d);
			circles[d].SetData(data);
		}
	}

	public static Dictionary<Spr, Texture2D> sprites = new Dictionary<Spr, Texture2D>();

	/// <summary>
	/// What a sprite with no art draws: a plain light rectangle, so that layout shows.
	/// </summary>
	public static Texture2D? placeholder;

	public static Font pinch = new Font(1);

	public static Font stapler = new Font(2);

	public static Locale english = new Locale();

	public static Locale currentLocale = english;

	public static string[] locales = new string[1] { "en" };

	/// <summary>
	/// Part skins to sprites: every "parts_{skin}" sprite under its skin name. partsOff is what an
	/// inactive part draws; no separate "off" art exists, so it holds the same sprites.
	/// </summary>
	public static Dictionary<string, Spr> parts = SpriteMapping.strToId.Where((KeyValuePair<string, Spr> kv) => kv.Key.StartsWith("parts_")).ToDictionary((KeyValuePair<string, Spr> kv) => kv.Key.Substring("parts_".Length), (KeyValuePair<string, Spr> kv) => kv.Value);

	public static Dictionary<string, Spr> partsOff = new Dictionary<string, Spr>(parts);

	public static Dictionary<Status, StatusDef> statuses = StatusDef.MakeAll();

	public static Dictionary<Deck, DeckDef> decks = DeckDef.MakeAll();

	/// <summary>
	/// The story's nodes (events, talk, shops), from Content/story.json.
	/// </summary>
	public static Story story = new Story();

	/// <summary>
	/// Midrow art by name (the part after "drones_", e.g. "asteroid"), for skinned objects.
	/// </summary>
	public static Dictionary<string, Spr> drones = Enum.GetValues<Spr>().Where((Spr s) => s.ToString().StartsWith("drones_")).ToDictionary((Spr s) => s.ToString().Substring(7), (Spr s) => s);

	/// <summary>
	/// A missile's art by type; there is no art of its own, so each shows its icon.
	/// </summary>
	public static Dictionary<MissileType, Spr> missiles = Enum.GetValues<MissileType>().ToDictionary((MissileType t) => t, (MissileType t) => t == MissileType.punch ? Spr.drones_missile_punch : Missile.missileData[t].icon);

	/// <summary>
	/// The planets and far things scattered behind fights; no art for them exists.
	/// </summary>
	public static List<Spr> spaceThings = new List<Spr>();

	public static string ContentPath(params string[] path) => Path.Combine(AppContext.BaseDirectory, "Content", Path.Combine(path));

	/// <summary>
	/// One task a frame while the loading screen shows. Everything is small, so loadEverything
	/// changes nothing.
	/// </summary>
	public static Queue<(string, Action)> MakeInitQueue(bool loadEverything)
	{
		Queue<(string, Action)> queue = new Queue<(string, Action)>();
		queue.Enqueue(("sprites", LoadSprites));
		queue.Enqueue(("status icons", StatusDef.MakeIconPlaceholders));
		queue.Enqueue(("story", delegate
		{
			story = Story.Load(ContentPath("story.json"));
		}));
		queue.Enqueue(("locale en", delegate
		{
			english = LoadLocale("en");
			currentLocale = english;
			// The shipped locales: a folder each under Content/Locales, English first.
			locales = (from dir in Directory.GetDirectories(ContentPath("Locales"))
				select Path.GetFileName(dir) into l
				orderby l != "en", l
				select l).ToArray();
		}));
		return queue;
	}

	public static void DoLoadingTaskAndLogIt((string, Action) task)
	{
		double startMs = Mutil.NowMs();
		task.Item2();
		Log.Line($"Loaded {task.Item1} in {Mutil.NowMs() - startMs:n2}ms");
	}

	/// <summary>
	/// There is no art: every sprite gets a placeholder made here, so no screen misses an image.
	/// </summary>
	public static void LoadSprites()
	{
		GraphicsDevice? graphicsDevice = MG.inst?.GraphicsDevice;
		if (graphicsDevice == null)
		{
			return;
		}
		Draw.pixel = new Texture2D(graphicsDevice, 1, 1);
		Draw.pixel.SetData(new Microsoft.Xna.Framework.Color[1] { Microsoft.Xna.Framework.Color.White });
		Font.MakeAtlas(graphicsDevice);
		MakeCircles(graphicsDevice);
		placeholder = Solid(graphicsDevice, 16, 16, new Microsoft.Xna.Framework.Color(72, 74, 80, 90));
		// A darker edge keeps placeholders side by side (a ship's parts) apart.
		Microsoft.Xna.Framework.Color[] pixels = new Microsoft.Xna.Framework.Color[256];
		placeholder.GetData(pixels);
		for (int i = 0; i < 256; i++)
		{
			if (i % 16 == 0 || i % 16 == 15 || i < 16 || i >= 240)
			{
				pixels[i] = new Microsoft.Xna.Framework.Color(16, 18, 26, 140);
			}
		}
		placeholder.SetData(pixels);
		foreach (Spr key in SpriteMapping.mapping.Keys)
		{
			sprites[key] = placeholder;
		}
		// The logbook tints its marks by deck and lights them by win: solid blocks of the size of
		// its slots, so the tint shows.
		sprites[Spr.miscUI_combo_bar] = Solid(graphicsDevice, 8, 4);
		sprites[Spr.miscUI_combo_difficulty] = Solid(graphicsDevice, 8, 2);
		sprites[Spr.miscUI_log_card] = Solid(graphicsDevice, 6, 8);
		// A part's hilight frames it (drawn 1 px out, behind the part).
		sprites[Spr.parts_hilight] = Solid(graphicsDevice, 18, 18, new Microsoft.Xna.Framework.Color(200, 180, 90));
	}

	private static Texture2D Solid(GraphicsDevice gd, int w, int h, Microsoft.Xna.Framework.Color? color = null)
	{
		Texture2D texture = new Texture2D(gd, w, h);
		texture.SetData(Enumerable.Repeat(color ?? Microsoft.Xna.Framework.Color.White, w * h).ToArray());
		return texture;
	}

	private static readonly Dictionary<int, string> intStrings = new Dictionary<int, string>();

	private static readonly Dictionary<(string, string), string> joined = new Dictionary<(string, string), string>();

	/// <summary>
	/// A number's text, made once: status counts are drawn every frame.
	/// </summary>
	public static string IntStringCache(int i)
	{
		if (!intStrings.TryGetValue(i, out string? text))
		{
			text = (intStrings[i] = i.ToString());
		}
		return text;
	}

	/// <summary>
	/// Two keys joined into one ("a.b"), made once.
	/// </summary>
	public static string Join(string a, string b)
	{
		if (!joined.TryGetValue((a, b), out string? key))
		{
			key = (joined[(a, b)] = a + "." + b);
		}
		return key;
	}

	public static Texture2D? GetTexture(Spr id) => sprites.GetValueOrDefault(id) ?? placeholder;

	/// <summary>
	/// The numbered frames of an animation: every sprite whose path starts with the prefix, in
	/// frame order.
	/// </summary>
	public static List<Spr> GetSpriteListOrdered(string prefix) => (from kv in SpriteMapping.strToId
		where kv.Key.StartsWith(prefix) && int.TryParse(kv.Key.Substring(prefix.Length), out var _)
		orderby int.Parse(kv.Key.Substring(prefix.Length))
		select kv.Value).ToList();

	/// <summary>
	/// A locale's strings: every file in Content/Locales/{locale}/, merged.
	/// </summary>
	public static Locale LoadLocale(string locale)
	{
		Locale loaded = new Locale
		{
			locale = locale
		};
		string path = ContentPath("Locales", locale);
		if (Directory.Exists(path))
		{
			foreach (string file in Directory.GetFiles(path, "*.json").Order())
			{
				foreach (KeyValuePair<string, string> entry in JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) ?? new Dictionary<string, string>())
				{
					loaded.strings[entry.Key] = entry.Value;
				}
			}
		}
		return loaded;
	}

	public static void SetLocale(string locale, bool highResFont)
	{
		currentLocale = (locale == "en") ? english : LoadLocale(locale);
	}
}
