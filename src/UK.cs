/// <summary>
/// The kinds of UI element a UIKey names.
/// </summary>
public enum UK
{
	None,
	card,
	card_screen_button,
	artifact_reward,
	map_node,
	newRun_ship,
	newRun_char,
	newRun_difficulty,
	newRun_start,
	newRun_back,
	menu_item,
	corner_menu,
	part,
	status,
	healthBar,
	char_mini,
	logbook_back,
	logbook_card,
	logbook_combo,
	demoEnding_continue,
	editor_button,
	dialogue_next,
	dialogue_choice,
	combat_endTurn,
	combat_move,
	combat_droneMove
}
