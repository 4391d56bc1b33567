/// <summary>
/// One language's strings, read from the files in Content/Locales/{locale}/.
/// </summary>
public class Locale
{
	public string locale = "en";

	public Dictionary<string, string> strings = new Dictionary<string, string>();
}
