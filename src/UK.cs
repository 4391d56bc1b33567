/// <summary>
/// The kinds of UI element a UIKey names.
/// </summary>
public enum UK
{
	None,
	menu_item,
	part,
	status,
	healthBar,
	char_mini,
	logbook_back,
	logbook_card,
	logbook_combo
}
