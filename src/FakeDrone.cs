/// <summary>
/// Midrow object with a question-mark icon and unoffset asteroid sprite.
/// </summary>
public class FakeDrone : StuffBase
{
	public override Spr? GetIcon()
	{
		return Spr.icons_questionMark;
	}

	public override void Render(G g, Vec v)
	{
		base.DrawWithHilight(g, Spr.drones_asteroid, v);
	}
}
