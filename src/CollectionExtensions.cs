/// <summary>
/// Picks and orders for lists driven by the game's own random sources (so runs replay from a seed).
/// </summary>
public static class CollectionExtensions
{
    /// <summary>
    /// The element at index wrapped into the list's range (negative indices wrap from the end).
    /// </summary>
    public static T GetModulo<T>(this IList<T> list, int index) => list[Mutil.Mod(index, list.Count)];

    /// <summary>
    /// The element at index held within the list's range (the first or last past its ends); null
    /// for an empty list.
    /// </summary>
    public static T? GetClamped<T>(this IList<T> list, int index) where T : struct => (list.Count == 0) ? null : list[Math.Clamp(index, 0, list.Count - 1)];

    public static T Random<T>(this IEnumerable<T> source, Rand rng)
    {
        var list = source as IList<T> ?? source.ToList();
        return list[rng.NextInt() % list.Count];
    }

    /// <summary>
    /// A new order of the elements (Fisher-Yates); the source is left as it was. Without a Rand it
    /// uses the unseeded one (for looks only).
    /// </summary>
    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source, Rand? rng = null)
    {
        var list = source.ToList();
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = (rng?.NextInt() ?? Mutil.NextRandInt()) % (i + 1);
            (list[i], list[j]) = (list[j], list[i]);
        }
        return list;
    }
}
