/// <summary>
/// The offering pools an artifact can come from (ArtifactMeta.pools).
/// </summary>
public enum ArtifactPool
{
	Common,
	Boss,
	ShieldPrepPool
}
