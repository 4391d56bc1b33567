/// <summary>
/// A tooltip that shows a whole card.
/// </summary>
public class TTCard : Tooltip
{
	public Card card = new Card();

	public override string GetText() => card.GetFullDisplayName();

	public override Vec Render(G g, Vec v, bool dontDraw = false)
	{
		if (!dontDraw)
		{
			card.Render(g, v + new Vec(2.0, 2.0), fake: true);
		}
		return new Vec(Card.SIZE.x + 4.0, Card.SIZE.y + 4.0);
	}
}
