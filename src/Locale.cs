/// <summary>
/// One language's strings, read from Content/Locales/{locale}.json.
/// </summary>
public class Locale
{
	public string locale = "en";

	public Dictionary<string, string> strings = new Dictionary<string, string>();
}
