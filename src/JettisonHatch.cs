/// <summary>
/// Shops may remove two cards at once (the shop event reads it).
/// </summary>
[ArtifactMeta(pools = [ArtifactPool.Common])]
public class JettisonHatch : Artifact
{
}
