/// <summary>
/// One-second grey explosion effect: it sets a screen flash when age is zero, draws a glow that
/// fades over the first 0.3 seconds, and steps through the sprite frames across the full second.
/// </summary>
public class AsteroidExplosion : FX
{
	public Vec pos;

	public static List<Spr> sprites = DB.GetSpriteListOrdered("effects_asteroidExplosion_asteroidExplosion_");

	private double seed = Mutil.NextRand();

	public override void Render(G g, Vec v)
	{
		if (base.age == 0.0)
		{
			g.state.flash = new Color(0.5, 0.5, 0.5).gain(0.2);
		}
		double lifetime = 1.0;
		double glow = Mutil.RemapClamped(0.0, lifetime * 0.3, 1.0, 0.0, base.age);
		Glow.Draw(v + pos, 90.0 * glow, new Color(0.5, 0.5, 0.5, glow));
		if (!(base.age >= lifetime))
		{
			Spr? sprite = sprites.GetClamped((int)(sprites.Count * base.age / lifetime));
			double x = v.x + pos.x;
			double y = v.y + pos.y;
			// Floor(seed*1000) times π/2 gives a fixed per-instance quarter-turn rotation, and a
			// seed above 0.5 flips it horizontally.
			Draw.Sprite(sprite, x, y, seed > 0.5, flipY: false, 1.5707963267948966 * Math.Floor(seed * 1000.0), null, new Vec(0.5, 0.5), null, null, new Color(1.0, 1.0, 1.0, 1.0), BlendMode.Add);
		}
	}
}
