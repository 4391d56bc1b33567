/// <summary>
/// The first turn of every fight draws 2 extra cards.
/// </summary>
[ArtifactMeta(unremovable = true)]
public class CargoHold : Artifact
{
	public override void OnTurnStart(State state, Combat combat)
	{
		if (combat.turn == 1)
		{
			combat.Queue(new ADrawCard { count = 2, artifactPulse = Key() });
		}
	}
}
