/// <summary>
/// Action that only supplies tooltips, breakable always plus brittle under hardMode; Begin zeroes
/// the timer so it takes no time.
/// </summary>
public class ACrystalPartEventTooltipsAction : CardAction
{
	public bool hardMode;

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> tooltips = new List<Tooltip>();
		tooltips.Add(new TTGlossary("parttrait.breakable"));
		if (hardMode)
		{
			tooltips.Add(new TTGlossary("parttrait.brittle"));
		}
		return tooltips;
	}

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
	}
}
