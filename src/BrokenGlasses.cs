/// <summary>
/// The shopkeeper's cracked glasses (a boss prize too): the first turn of every fight gives 1 overdrive.
/// </summary>
[ArtifactMeta(pools = [ArtifactPool.Boss])]
public class BrokenGlasses : Artifact
{
	public override void OnTurnStart(State state, Combat combat)
	{
		if (combat.turn == 1)
		{
			combat.QueueImmediate(new AStatus { status = Status.overdrive, statusAmount = 1, targetPlayer = true, artifactPulse = Key() });
		}
	}
}
