/// <summary>
/// Card rarity as set in CardMeta; common is the zero default.
/// </summary>
public enum Rarity
{
	common,
	uncommon,
	rare
}
