/// <summary>
/// Bolted-on scrap: each hit the player's ship takes gives it 1 temp shield.
/// </summary>
[ArtifactMeta(pools = [ArtifactPool.Boss])]
public class ScrapArmor : Artifact
{
	public override void OnPlayerTakeNormalDamage(State state, Combat combat, int rawAmount, Part? part)
	{
		if (rawAmount > 0)
		{
			combat.QueueImmediate(new AStatus { status = Status.tempShield, statusAmount = 1, targetPlayer = true, artifactPulse = Key() });
		}
	}
}
