using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;

/// <summary>
/// The game's data, built once by the load queue: sprites, fonts, locales and the tables that the
/// rest of the game looks things up in.
/// </summary>
public static class DB
{
	public static Dictionary<Spr, Texture2D> sprites = new Dictionary<Spr, Texture2D>();

	/// <summary>
	/// What a sprite with no art draws: a faint outline, or nothing for backgrounds.
	/// </summary>
	public static Texture2D? placeholder;

	public static Texture2D? placeholderBlank;

	public static Font pinch = new Font(1);

	public static Font stapler = new Font(2);

	public static Locale english = new Locale();

	public static Locale currentLocale = english;

	public static string[] locales = new string[1] { "en" };

	public static string ContentPath(params string[] path) => Path.Combine(AppContext.BaseDirectory, "Content", Path.Combine(path));

	/// <summary>
	/// One task a frame while the loading screen shows; with loadEverything off (debug) only what
	/// the first screen needs is loaded up front.
	/// </summary>
	public static Queue<(string, Action)> MakeInitQueue(bool loadEverything)
	{
		Queue<(string, Action)> queue = new Queue<(string, Action)>();
		queue.Enqueue(("sprites", LoadSprites));
		queue.Enqueue(("locale en", delegate
		{
			english = LoadLocale("en");
			currentLocale = english;
		}));
		return queue;
	}

	public static void DoLoadingTaskAndLogIt((string, Action) task)
	{
		double num = Mutil.NowMs();
		task.Item2();
		Log.Line($"Loaded {task.Item1} in {Mutil.NowMs() - num:n2}ms");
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
		placeholderBlank = new Texture2D(graphicsDevice, 1, 1);
		placeholder = new Texture2D(graphicsDevice, 16, 16);
		Microsoft.Xna.Framework.Color[] array = new Microsoft.Xna.Framework.Color[256];
		for (int i = 0; i < 256; i++)
		{
			if (i % 16 == 0 || i % 16 == 15 || i < 16 || i >= 240)
			{
				array[i] = new Microsoft.Xna.Framework.Color(40, 48, 72, 160);
			}
		}
		placeholder.SetData(array);
		foreach (Spr key in SpriteMapping.mapping.Keys)
		{
			sprites[key] = key.ToString().StartsWith("bg_") ? placeholderBlank : placeholder;
		}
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
		Locale locale2 = new Locale
		{
			locale = locale
		};
		string path = ContentPath("Locales", locale);
		if (Directory.Exists(path))
		{
			foreach (string item in Directory.GetFiles(path, "*.json").Order())
			{
				foreach (KeyValuePair<string, string> item2 in JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(item)) ?? new Dictionary<string, string>())
				{
					locale2.strings[item2.Key] = item2.Value;
				}
			}
		}
		return locale2;
	}

	public static void SetLocale(string locale, bool highResFont)
	{
		currentLocale = (locale == "en") ? english : LoadLocale(locale);
	}
}
