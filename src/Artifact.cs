/// <summary>
/// A run-long item on the player's ship (State.artifacts). Every hook does nothing by default;
/// each artifact overrides the ones its effect needs.
/// </summary>
public class Artifact
{
	/// <summary>
	/// The class name: saves, story filters and ALoseArtifact name an artifact by it.
	/// </summary>
	public string Key() => GetType().Name;

	/// <summary>
	/// Seconds left of its pulse in the artifact row, set when an action it queued begins.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public double pulse;

	public ArtifactMeta GetMeta() => (ArtifactMeta?)Attribute.GetCustomAttribute(GetType(), typeof(ArtifactMeta), inherit: false) ?? new ArtifactMeta();

	public string GetLocName() => Loc.T("artifact." + Key() + ".name", Key());

	public virtual void OnTurnStart(State state, Combat combat)
	{
	}

	public virtual void OnPlayerLoseHull(State state, Combat combat, int amount)
	{
	}

	public virtual void OnPlayerTakeNormalDamage(State state, Combat combat, int rawAmount, Part? part)
	{
	}

	public virtual void AfterPlayerStatusAction(State state, Combat combat, Status status, AStatusMode mode, int statusAmount)
	{
	}

	public virtual void OnAsteroidIsDestroyed(State state, Combat combat, bool wasPlayer, int worldX)
	{
	}

	public virtual void OnPlayerSpawnSomething(State state, Combat combat, StuffBase thing)
	{
	}

	/// <summary>
	/// Returns the thing to spawn instead (the same thing for no change).
	/// </summary>
	public virtual StuffBase ReplaceSpawnedThing(State state, Combat combat, StuffBase thing, bool spawnedByPlayer) => thing;

	/// <summary>
	/// Returns how much to add to a heal of amount (0 for no change).
	/// </summary>
	public virtual int ModifyHealAmount(int amount, State state, bool isPreview) => 0;

	/// <summary>
	/// Returns how much to add to a space mine's damage (0 for no change).
	/// </summary>
	public virtual int ModifySpaceMineDamage(State state, Combat? combat, bool targetPlayer) => 0;
}
