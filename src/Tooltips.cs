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
		Dictionary<Vec, double> dictionary = new Dictionary<Vec, double>();
		foreach ((Vec pos, Tooltip tt) in tooltips)
		{
			double valueOrDefault = dictionary.GetValueOrDefault(pos);
			Vec vec = tt.Render(g, Vec.Zero, dontDraw: true);
			Vec v = new Vec(Math.Min(pos.x, G.screenSize.x - vec.x), Math.Min(pos.y + valueOrDefault, G.screenSize.y - vec.y));
			tt.Render(g, v);
			dictionary[pos] = valueOrDefault + vec.y + 1.0;
		}
		tooltips.Clear();
	}
}
