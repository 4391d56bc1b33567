/// <summary>
/// The boat rides the tide: the first turn of every fight gives 2 evade.
/// </summary>
[ArtifactMeta(unremovable = true)]
public class TideRunner : Artifact
{
	public override void OnTurnStart(State state, Combat combat)
	{
		if (combat.turn == 1)
		{
			combat.QueueImmediate(new AStatus { status = Status.evade, statusAmount = 2, targetPlayer = true, artifactPulse = Key() });
		}
	}
}
