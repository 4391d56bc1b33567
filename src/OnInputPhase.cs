/// <summary>
/// Called once a frame, after the boxes are laid out, for the boxes that take input.
/// </summary>
public interface OnInputPhase
{
	void OnInputPhase(G g, Box b);
}
