/// <summary>
/// The demo's only zone: the first zone's enemies; its intro skips the title.
/// </summary>
public class MapDemo : MapBase
{
	public override Type GetEnemyZone() => typeof(MapFirst);

	/// <summary>
	/// The demo's first event is the forest bandit's fight; the zone's own events follow.
	/// </summary>
	public override string? GetEventNode(State s) => s.storyVars.oncePerRunTags.Contains("ForestDemo") ? base.GetEventNode(s) : ".forestDemo";

	/// <summary>
	/// After its boss the demo ends: the node runs StoryCommands.DemoEnding.
	/// </summary>
	public override string? GetEndingNode() => ".demoEnding";
}
