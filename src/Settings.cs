/// <summary>
/// The player's settings, kept in their own file beside the savegame.
/// </summary>
public class Settings
{
	public const string FILE = "Settings.json";

	public string locale = "en";

	public bool fullscreen;

	public bool highResFont;

	public bool reduceMotion;

	public static Settings LoadOrNew() => Storage.LoadOrNew<Settings>(FILE, !Storage.Exists(FILE));

	public void Save() => Storage.Save(this, FILE);
}
