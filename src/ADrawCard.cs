/// <summary>
/// Draws count cards from the draw pile into the hand.
/// </summary>
public class ADrawCard : CardAction
{
	public int count;

	public override void Begin(G g, State s, Combat c)
	{
		c.DrawCards(s, count);
	}

	public override List<Tooltip> GetTooltips(State s) => new List<Tooltip> { new TTGlossary("action.drawCard", count) };

	public override Icon? GetIcon(State s) => new Icon(Spr.icons_dest_hand, count, Colors.textMain);
}
