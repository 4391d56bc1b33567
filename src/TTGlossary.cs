/// <summary>
/// A glossary entry: the locale's "glossary.{key}.name" and "glossary.{key}.desc", the description
/// filled with vals.
/// </summary>
public class TTGlossary : Tooltip
{
	public string key;

	public object?[] vals;

	public bool flipIconY;

	public TTGlossary(string key, params object?[] vals)
	{
		this.key = key;
		this.vals = vals;
	}

	public override string GetText()
	{
		string name = Loc.T("glossary." + key + ".name", key);
		string desc = Loc.T("glossary." + key + ".desc", "", vals);
		return (desc.Length == 0) ? ("<c=textBold>" + name + "</c>") : ("<c=textBold>" + name + "</c>\n" + desc);
	}
}
