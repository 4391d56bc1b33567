/// <summary>
/// Takes away the player's artifact of this class name (the first one, if there are several).
/// </summary>
public class ALoseArtifact : CardAction
{
	public string artifactType = "";

	public override void Begin(G g, State s, Combat c)
	{
		int index = s.artifacts.FindIndex((Artifact a) => a.Key() == artifactType);
		if (index >= 0)
		{
			s.artifacts.RemoveAt(index);
		}
	}
}
