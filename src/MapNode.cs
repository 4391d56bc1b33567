/// <summary>
/// A place on a zone's map: a fight (its enemy and how hard) or, with no enemy, a story event.
/// Travel goes from a node to one of its next nodes, one row further.
/// </summary>
public class MapNode
{
	public int row;

	public int col;

	public List<int> next = new List<int>();

	public AI? ai;

	public BattleType battleType;

	public bool visited;
}
