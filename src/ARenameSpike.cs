/// <summary>
/// Gives Spike the name the crew picked.
/// </summary>
public class ARenameSpike : CardAction
{
	public StoryVars.SpikeNames spikeName;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		s.storyVars.spikeName = spikeName;
	}
}
