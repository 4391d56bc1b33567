/// <summary>
/// Warp prep: the first turn of every fight starts with 2 shield.
/// </summary>
[ArtifactMeta(pools = [ArtifactPool.ShieldPrepPool])]
public class ShieldPrep : Artifact
{
	public override void OnTurnStart(State state, Combat combat)
	{
		if (combat.turn == 1)
		{
			combat.QueueImmediate(new AStatus { status = Status.shield, statusAmount = 2, targetPlayer = true, artifactPulse = Key() });
		}
	}
}
