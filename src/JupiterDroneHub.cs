/// <summary>
/// The drone carrier's hub: every time the player launches something, gain 1 droneshift.
/// </summary>
[ArtifactMeta(unremovable = true)]
public class JupiterDroneHub : Artifact
{
	public override void OnPlayerSpawnSomething(State state, Combat combat, StuffBase thing)
	{
		combat.QueueImmediate(new AStatus { status = Status.droneShift, statusAmount = 1, targetPlayer = true, artifactPulse = Key() });
	}
}
