/// <summary>
/// Which demo build runs (FeatureFlags.Demo); the full game has none.
/// </summary>
public enum DemoMode
{
	Standard
}
