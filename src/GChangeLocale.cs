/// <summary>
/// Switches the locale between frames (queued on g.queue), so no frame draws half in one language.
/// </summary>
public class GChangeLocale
{
	public string locale = "en";

	public void Run(G g)
	{
		g.settings.locale = locale;
		DB.SetLocale(locale, g.settings.highResFont);
	}
}
