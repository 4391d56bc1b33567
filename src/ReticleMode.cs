/// <summary>
/// The reticle style a pushed UI box takes; shown callers pass Quad.
/// </summary>
public enum ReticleMode
{
	Quad,
	None
}
