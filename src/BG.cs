/// <summary>
/// A fight's (or a scene's) backdrop: drawn behind the ships every frame, with an optional layer
/// over them.
/// </summary>
public class BG
{
	public virtual void Render(G g, double t, Vec offset)
	{
	}

	public virtual void RenderOverShips(G g, double t, Vec offset)
	{
	}

	/// <summary>
	/// A scene's reaction to a named story action (e.g. "cake_drop").
	/// </summary>
	public virtual void OnAction(State s, string action)
	{
	}

	/// <summary>
	/// True when Render draws the combat's walls itself, so the combat doesn't draw its own.
	/// </summary>
	public virtual bool GetDrawsOwnWalls() => false;

	public virtual bool ShipsCanCastShadows() => true;
}
