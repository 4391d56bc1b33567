/// <summary>
/// Plays the poof only when the dialogue background is a BGCrystalizedFriend.
/// </summary>
public class CrystalizeFriendBgPoof : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		(s.GetDialogue()?.bg as BGCrystalizedFriend)?.DoPoof(s);
	}
}
