/// <summary>
/// MapRoute and NewRunOptions implement it, each reading the pressed box's key.
/// </summary>
public interface OnMouseDown
{
	void OnMouseDown(G g, Box b);
}
