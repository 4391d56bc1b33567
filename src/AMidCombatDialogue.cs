/// <summary>
/// Enemy talk in a fight: the node the script names is shown over the fight, and the fight's
/// queue waits until it is closed.
/// </summary>
public class AMidCombatDialogue : CardAction
{
	public string script = "";

	public override Route? BeginWithRoute(G g, State s, Combat c)
	{
		timer = 0.0;
		string? key = DB.story.QuickLookup(s, script);
		if (key == null || DB.story.GetNode(key) == null)
		{
			return null;
		}
		return new Dialogue(s, key, c);
	}
}
