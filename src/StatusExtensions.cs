/*
 * Builds the locale key "status.<key>.name" for a status, caching it per status so the string is
 * built once, and translates it through Loc.
 */
using System.Collections.Generic;
using FMOD;
using FSPRO;

public static class StatusExtensions
{
	/// <summary>
	/// Filled lazily by GetLocNameKey and never cleared; one entry per status asked for.
	/// </summary>
	private static Dictionary<Status, string> statusLocKeys = new Dictionary<Status, string>();

	public static string GetLocNameKey(this Status status)
	{
		if (!statusLocKeys.TryGetValue(status, out var locKey))
		{
			locKey = (statusLocKeys[status] = "status." + status.Key() + ".name");
		}
		return locKey;
	}

	public static string GetLocName(this Status status)
	{
		return Loc.T(status.GetLocNameKey());
	}
}
