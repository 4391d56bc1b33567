/// <summary>
/// Sets the selected card's upgrade to B, doing nothing when no card was selected.
/// </summary>
public class ConvertUpgradeAtoB : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		if (selectedCard != null)
		{
			selectedCard.upgrade = Upgrade.B;
		}
	}

	public override string GetCardSelectText(State s)
	{
		return Loc.T("action.ConvertUpgradeAtoB.GetCardSelectText", "Pick an Upgrade A card to convert to Upgrade B.");
	}
}
