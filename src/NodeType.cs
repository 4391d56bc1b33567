/// <summary>
/// What a story node is for: none when it is reached only by its key (a choice's next node), an
/// event met on the map, or talk during a fight.
/// </summary>
public enum NodeType
{
	none,
	@event,
	combat
}
