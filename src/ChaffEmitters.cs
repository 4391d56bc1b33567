/// <summary>
/// Missiles aimed at the player that are 2 or more columns from any part lose their seeking and fly
/// straight (Missile reads it).
/// </summary>
[ArtifactMeta(pools = [ArtifactPool.Common])]
public class ChaffEmitters : Artifact
{
}
