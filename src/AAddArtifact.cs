/*
 * Adds the held artifact, copied through Mutil.DeepCopy, to the player's artifacts with a click;
 * the tooltip shows its name and description.
 */
using FSPRO;

/// <summary>
/// Gives the player an artifact.
/// </summary>
public class AAddArtifact : CardAction
{
	public Artifact artifact = new Artifact();

	public override void Begin(G g, State s, Combat c)
	{
		s.artifacts.Add(Mutil.DeepCopy(artifact));
		Audio.Play(Event.Click);
	}

	public override List<Tooltip> GetTooltips(State s) => [new TTText("<c=artifact>" + artifact.GetLocName() + "</c>\n" + Loc.T("artifact." + artifact.Key() + ".desc", ""))];
}
