/// <summary>
/// A face in the fight: a crew member (deckType set: their cards' deck) or an enemy's pilot. type
/// names the portrait and the display name ("char.{type}").
/// </summary>
public class Character
{
	public string type = "";

	public Deck? deckType;

	/// <summary>
	/// The locale's "char.{type}", else the type with a capital first letter.
	/// </summary>
	public static string GetDisplayName(string type, State s) => Loc.T("char." + type, (type.Length > 0) ? (char.ToUpperInvariant(type[0]) + type.Substring(1)) : type);

	public static string GetDisplayName(Deck deck, State s) => GetDisplayName(deck.Key(), s);

	/// <summary>
	/// Draws the portrait at (x, y) inside the current box: a framed panel in the crew member's
	/// colour with the name (no portrait art exists). mini is the small logbook size; fliph faces
	/// it the other way.
	/// </summary>
	public void Render(G g, int x, int y, bool autoFrame = true, bool fliph = false, bool dontAnimMove = false, bool raiseMouth = false, bool cape = false, bool mini = false, double angle = 0.0, bool noHover = false)
	{
		Vec origin = ((g.boxStack.Count > 0) ? g.boxStack[^1].rect.xy : Vec.Zero) + new Vec(x, y);
		Vec size = mini ? new Vec(32.0, 32.0) : new Vec(64.0, 64.0);
		Color color = (deckType is Deck d && DB.decks.TryGetValue(d, out DeckDef? def)) ? def.color : Colors.textFaint;
		double bob = (dontAnimMove || mini) ? 0.0 : Math.Round(Math.Sin(g.state.time * 2.0));
		if (autoFrame || cape)
		{
			Draw.Rect(origin.x, origin.y, size.x, size.y, Colors.black.fadeAlpha(0.75));
		}
		Draw.Rect(origin.x + 2.0, origin.y + 2.0 + bob, size.x - 4.0, size.y - 4.0, color.fadeAlpha(0.35));
		Draw.Rect(origin.x + size.x / 2.0 - 6.0, origin.y + size.y / 3.0 + bob, 12.0, 12.0, color);
		Draw.Rect(origin.x + size.x / 2.0 - 4.0 + (fliph ? -2.0 : 2.0), origin.y + size.y / 3.0 + 3.0 + bob, 2.0, 2.0, Colors.black);
		Draw.Rect(origin.x + size.x / 2.0 - 3.0, origin.y + size.y / 3.0 + (raiseMouth ? 7.0 : 8.0) + bob, 6.0, 1.0, Colors.black);
		string name = GetDisplayName(type, g.state);
		Draw.Text(mini ? name.Substring(0, Math.Min(name.Length, 7)) : name, origin.x + size.x / 2.0, origin.y + size.y - 9.0, color: Colors.textBold, align: TAlign.Center);
		if (!noHover && g.boxes.Count > 0)
		{
			Rect rect = new Rect(origin.x, origin.y, size.x, size.y);
			if (rect.Contains(Input.mousePos))
			{
				g.tooltips.Add(origin + new Vec(size.x + 2.0, 0.0), new TTText(name));
			}
		}
	}
}
