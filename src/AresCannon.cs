/// <summary>
/// The twin cannons take turns: from the second turn on, each turn start switches which cannon is
/// active (the other keeps its armor).
/// </summary>
[ArtifactMeta(unremovable = true)]
public class AresCannon : Artifact
{
	public override void OnTurnStart(State state, Combat combat)
	{
		if (combat.turn > 1)
		{
			combat.QueueImmediate(new ATogglePart { partType = PType.cannon, targetPlayer = true, artifactPulse = Key() });
		}
	}
}
