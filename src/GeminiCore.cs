/// <summary>
/// The twin hull's core: from the second turn on, each turn start swaps the active cannon and the
/// active missile bay between the red and blue sides.
/// </summary>
[ArtifactMeta(unremovable = true)]
public class GeminiCore : Artifact
{
	public override void OnTurnStart(State state, Combat combat)
	{
		if (combat.turn > 1)
		{
			combat.QueueImmediate(new ATogglePart { partType = PType.missiles, targetPlayer = true, mute = true });
			combat.QueueImmediate(new ATogglePart { partType = PType.cannon, targetPlayer = true, artifactPulse = Key() });
		}
	}
}
