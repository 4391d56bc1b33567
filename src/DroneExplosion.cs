/// <summary>
/// One-second orange explosion effect: it sets a screen flash when age is zero, draws a glow that
/// fades over the first 0.3 seconds, and steps through the sprite frames across the full second.
/// </summary>
public class DroneExplosion : FX
{
	public Vec pos;

	public static List<Spr> sprites = DB.GetSpriteListOrdered("effects_droneExplosion_droneExplosion_");

	private double seed = Mutil.NextRand();

	public override void Render(G g, Vec v)
	{
		if (base.age == 0.0)
		{
			g.state.flash = new Color(1.0, 0.5, 0.05).gain(0.2);
		}
		double duration = 1.0;
		double fade = Mutil.RemapClamped(0.0, duration * 0.3, 1.0, 0.0, base.age);
		Glow.Draw(v + pos, 90.0 * fade, new Color(1.0, 0.5, 0.05, fade));
		if (!(base.age >= duration))
		{
			// The frame index grows with age; with 10 frames, age 0.55 gives index 5, and the call
			// clamps the index to the list.
			Spr? frame = sprites.GetClamped((int)(sprites.Count * base.age / duration));
			double x = v.x + pos.x;
			double y = v.y + pos.y;
			Draw.Sprite(frame, x, y, seed > 0.5, flipY: false, 1.5707963267948966 * Math.Floor(seed * 1000.0), null, new Vec(0.5, 0.5), null, null, new Color(1.0, 1.0, 1.0, 1.0), BlendMode.Add);
		}
	}
}
