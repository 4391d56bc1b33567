/// <summary>
/// Story command handlers that switch the game to a new route, either the demo ending or the finale
/// combat in cutscene mode; both return false.
/// </summary>
public static class StoryCommands
{
	public static bool DemoEnding(G g)
	{
		g.state.ChangeRoute(() => new DemoEnding());
		return false;
	}

	public static bool EnterFinaleCombat(G g)
	{
		g.state.ChangeRoute(() => Combat.Make(g.state, new FinaleFrienemy(), inCutscene: true));
		return false;
	}
}
