/// <summary>
/// The zone after the last boss, where the finale takes place: one event, the finale's story node,
/// which starts the fight against FinaleFrienemy. The ship and crew the alternate death took away
/// are remembered here: the crew comes back for the win, which counts for them.
/// </summary>
public class MapFinale : MapBase
{
	/// <summary>
	/// The run before the alternate death swapped the ship and crew.
	/// </summary>
	public RunSummary? run;

	/// <summary>
	/// Set once FinaleFrienemy is beaten: the run is won, and ends when the win's dialogue closes.
	/// </summary>
	public bool won;

	public override Color GetPrimaryColor() => new Color("0a0a14");

	public override Color GetVanillaGlowColor() => new Color("4a6aff");

	public override void Populate(State s, Rand rng)
	{
		nodes.Clear();
		currentNode = null;
		age = 0.0;
		nodes.Add(new MapNode());
	}

	public override string? GetEventNode(State s) => ".finale";

	/// <summary>
	/// The win's dialogue: whose memories to look into (Events.RunWinWho).
	/// </summary>
	public override string? GetEndingNode() => won ? ".runWin" : null;
}
