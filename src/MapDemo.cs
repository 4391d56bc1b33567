/// <summary>
/// The demo's only zone: the first zone's enemies; its intro skips the title.
/// </summary>
public class MapDemo : MapBase
{
	public override Type GetEnemyZone() => typeof(MapFirst);

	/// <summary>
	/// After its boss the demo ends: the node runs StoryCommands.DemoEnding.
	/// </summary>
	public override string? GetEndingNode() => ".demoEnding";
}
