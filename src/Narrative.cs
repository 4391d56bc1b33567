/// <summary>
/// Talk shown over a fight: a story node's lines said by the fighters while the fight waits.
/// </summary>
public static class Narrative
{
	/// <summary>
	/// Shows the node named by key (a ".lookup" is searched for) over the fight; nothing when
	/// no node matches.
	/// </summary>
	public static void ActivateShoutSequence(G g, Combat c, string key)
	{
		string? nodeKey = DB.story.QuickLookup(g.state, key);
		if (nodeKey == null || DB.story.GetNode(nodeKey) == null)
		{
			return;
		}
		c.routeOverride = new Dialogue(g.state, nodeKey, c);
	}
}
