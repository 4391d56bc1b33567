/// <summary>
/// The particle layers: combatAdd is in combat-world pixels (drawn by the fight at its camera
/// offset), screenSpaceAlpha in screen pixels (drawn over the fight).
/// </summary>
public static class PFX
{
	public static List<Particle> combatAdd = new List<Particle>();

	public static List<Particle> screenSpaceAlpha = new List<Particle>();

	/// <summary>
	/// Moves and draws one layer at offset v, dropping the dead particles.
	/// </summary>
	public static void Render(List<Particle> layer, G g, Vec v)
	{
		layer.RemoveAll((Particle p) => !p.Update(g.dt));
		foreach (Particle p in layer)
		{
			p.Render(v);
		}
	}

	public static void Clear()
	{
		combatAdd.Clear();
		screenSpaceAlpha.Clear();
	}
}
