/// <summary>
/// The boat's anchor: every turn starts with 1 temp shield.
/// </summary>
[ArtifactMeta(unremovable = true)]
public class TideRunnerAnchor : Artifact
{
	public override void OnTurnStart(State state, Combat combat)
	{
		combat.QueueImmediate(new AStatus { status = Status.tempShield, statusAmount = 1, targetPlayer = true, artifactPulse = Key() });
	}
}
