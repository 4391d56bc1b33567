/// <summary>
/// The reactor starts hot: the first turn of every fight gives 1 extra energy.
/// </summary>
[ArtifactMeta(unremovable = true)]
public class ControlRods : Artifact
{
	public override void OnTurnStart(State state, Combat combat)
	{
		if (combat.turn == 1)
		{
			combat.QueueImmediate(new AEnergy { changeAmount = 1, artifactPulse = Key() });
		}
	}
}
