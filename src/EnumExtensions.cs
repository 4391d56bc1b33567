/// <summary>
/// An enum value's key: its name, as locale keys, saves and colour tags spell it.
/// </summary>
public static class EnumExtensions
{
	public static string Key<T>(this T value) where T : struct, Enum => value.ToString();
}
