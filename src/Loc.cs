/// <summary>
/// Text in the current locale (DB.currentLocale), falling back to English, then to the text the
/// caller gives, then to the key itself.
/// </summary>
public static class Loc
{
	public static string GetLocString(string key)
	{
		if (DB.currentLocale.strings.TryGetValue(key, out string? localized) || DB.english.strings.TryGetValue(key, out localized))
		{
			return localized;
		}
		return key;
	}

	public static string T(string key, string? fallback = null, params object?[] args)
	{
		string text = GetLocString(key);
		if (text == key && fallback != null)
		{
			text = fallback;
		}
		return (args.Length == 0) ? text : string.Format(text, args);
	}
}
