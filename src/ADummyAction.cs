/// <summary>
/// Does nothing: a gap between a card's action rows (half a row with halfAction).
/// </summary>
public class ADummyAction : CardAction
{
	public bool halfAction;

	public ADummyAction()
	{
		omitFromTooltips = true;
		timer = 0.0;
	}
}
