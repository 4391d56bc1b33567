/// <summary>
/// Sets the selected card's upgrade to A, doing nothing when no card was selected.
/// </summary>
public class ConvertUpgradeBtoA : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		if (selectedCard != null)
		{
			selectedCard.upgrade = Upgrade.A;
		}
	}

	public override string GetCardSelectText(State s)
	{
		return Loc.T("action.ConvertUpgradeBtoA.GetCardSelectText", "Pick an Upgrade B card to convert to Upgrade A.");
	}
}
