/// <summary>
/// Build-wide switches, set from the launch options (see Program).
/// </summary>
public static class FeatureFlags
{
	public static bool Debug;

	public static DemoMode? Demo;

	public static bool GifMode;

	public static bool NX;

	public static string? OverrideSaveLocation;
}
