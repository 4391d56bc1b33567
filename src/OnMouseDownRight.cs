/// <summary>
/// Like OnMouseDown, it takes the game object and the box concerned.
/// </summary>
public interface OnMouseDownRight
{
	void OnMouseDownRight(G g, Box b);
}
