/// <summary>
/// Lookups that give null instead of throwing.
/// </summary>
public static class ListExtensions
{
	public static V? GetOrNull<K, V>(this Dictionary<K, V> dict, K? key) where K : notnull where V : struct
	{
		if (key != null && dict.TryGetValue(key, out V value))
		{
			return value;
		}
		return null;
	}

	public static T? GetOrNull<T>(this List<T> list, int index) where T : struct
	{
		if (index >= 0 && index < list.Count)
		{
			return list[index];
		}
		return null;
	}
}
