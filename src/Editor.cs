using Microsoft.Xna.Framework;

/// <summary>
/// The debug editor over the game (FeatureFlags.Debug).
/// </summary>
public class Editor
{
	public List<string> stats = new List<string>();

	public double lastFrameBusyTime;

	public void IMGUI_Setup(MG mg)
	{
		throw new NotImplementedException("issue #11: the debug editor");
	}

	public void UpdateImguiTex(MG mg)
	{
		throw new NotImplementedException("issue #11: the debug editor");
	}

	public void DrawEditor(G g, GameTime gameTime, bool isActive)
	{
		throw new NotImplementedException("issue #11: the debug editor");
	}
}
