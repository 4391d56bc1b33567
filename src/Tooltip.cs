/// <summary>
/// One panel of a tooltip. The text is in the current locale and may hold colour tags.
/// </summary>
public class Tooltip
{
	public virtual string GetText() => "";

	/// <summary>
	/// Draws the panel with its top-left at v (or only measures it) and returns its size.
	/// </summary>
	public virtual Vec Render(G g, Vec v, bool dontDraw = false)
	{
		Rect rect = Draw.Text(GetText(), v.x + 4.0, v.y + 4.0, null, Colors.textMain, null, null, 160.0, null, dontDraw: true);
		Vec result = new Vec(rect.w + 8.0, rect.h + 6.0);
		if (!dontDraw)
		{
			Draw.Rect(v.x, v.y, result.x, result.y, Colors.black.fadeAlpha(0.9));
			Draw.Rect(v.x, v.y, result.x, 1.0, Colors.statusBorderColor);
			Draw.Text(GetText(), v.x + 4.0, v.y + 4.0, null, Colors.textMain, null, null, 160.0);
		}
		return result;
	}
}
