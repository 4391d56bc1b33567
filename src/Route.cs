/// <summary>
/// A screen: the main menu and its screens, or the run's current place (map, fight, event).
/// </summary>
public class Route
{
	public virtual bool GetShowCornerMenu() => true;

	public virtual bool GetShowCockpit() => true;

	public virtual bool GetShowCursor() => true;

	public virtual MusicState? GetMusic(G g) => null;

	public virtual void Render(G g)
	{
	}

	/// <summary>
	/// Whether the run may sit here with its ship destroyed; elsewhere a dead ship ends the run.
	/// </summary>
	public virtual bool CanBeDeadHere() => false;
}
