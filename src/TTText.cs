/// <summary>
/// A tooltip panel whose text is the given string, drawn by the base Tooltip box.
/// </summary>
public class TTText : Tooltip
{
	public string text;

	public TTText()
	{
	}

	public TTText(string text)
	{
		this.text = text;
	}

	public override string GetText() => text;
}
