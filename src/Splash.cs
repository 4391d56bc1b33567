/// <summary>
/// The fade-in shown first over the main menu; it ends by itself, or at a click or key.
/// </summary>
public class Splash : Route, OnMouseDown
{
	public const double DURATION = 2.5;

	public double timer;

	public override bool GetShowCursor() => false;

	public override MusicState? GetMusic(G g) => new MusicState
	{
		scene = Song.Title
	};

	public override void Render(G g)
	{
		timer += g.dt;
		g.Push(new UIKey(UK.menu_item, -1), new Rect(0.0, 0.0, G.screenSize.x, G.screenSize.y), null, false, false, false, ReticleMode.Quad, this);
		double alpha = Mutil.RemapClamped(DURATION - 0.5, DURATION, 1.0, 0.0, timer);
		Draw.Fill(Colors.black.fadeAlpha(alpha));
		g.Pop();
		if (timer >= DURATION || Input.keys.GetPressedKeyCount() > Input.keysLast.GetPressedKeyCount())
		{
			g.CloseRoute(this);
		}
	}

	public void OnMouseDown(G g, Box b)
	{
		g.CloseRoute(this);
	}
}
