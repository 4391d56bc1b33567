/// <summary>
/// The tooltips asked for this frame; G draws them over everything and clears them.
/// </summary>
public class Tooltips
{
	public List<(Vec, Tooltip)> tooltips = new List<(Vec, Tooltip)>();

	public void Add(Vec pos, params Tooltip[] tts)
	{
		Add(pos, (IEnumerable<Tooltip>)tts);
	}

	public void Add(Vec pos, IEnumerable<Tooltip> tts)
	{
		foreach (Tooltip tt in tts)
		{
			tooltips.Add((pos, tt));
		}
	}

	public void AddGlossary(Vec pos, string key, params object?[] vals)
	{
		Add(pos, new TTGlossary(key, vals));
	}

	/// <summary>
	/// Stacks each position's panels downward, kept on screen.
	/// </summary>
	public void Render(G g)
	{
		Dictionary<Vec, double> heightByPos = new Dictionary<Vec, double>();
		foreach ((Vec pos, Tooltip tt) in tooltips)
		{
			double stackHeight = heightByPos.GetValueOrDefault(pos);
			Vec size = tt.Render(g, Vec.Zero, dontDraw: true);
			Vec v = new Vec(Math.Min(pos.x, G.screenSize.x - size.x), Math.Min(pos.y + stackHeight, G.screenSize.y - size.y));
			tt.Render(g, v);
			heightByPos[pos] = stackHeight + size.y + 1.0;
		}
		tooltips.Clear();
	}
}
