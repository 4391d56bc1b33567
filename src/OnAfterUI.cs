/// <summary>
/// Handler interface with one method, given the game object and a box.
/// </summary>
public interface OnAfterUI
{
	void OnAfterUI(G g, Box b);
}
