/// <summary>
/// A square dot that flies, slows with drag (dragCoef) while drifting at dragVel, and fades over
/// its lifetime after an optional delay.
/// </summary>
public class Particle
{
	public Vec pos;

	public Vec vel;

	public Vec dragVel;

	public double dragCoef;

	public double size = 1.0;

	public double lifetime = 1.0;

	public double delay;

	public double age;

	public Color color = Colors.white;

	/// <summary>
	/// Moves the particle on; false once it has lived its lifetime.
	/// </summary>
	public bool Update(double dt)
	{
		if (delay > 0.0)
		{
			delay -= dt;
			return true;
		}
		age += dt;
		vel = vel + (dragVel - vel) * (1.0 - Mutil.DeltaRate(dragCoef, dt));
		pos = pos + vel * dt;
		return age < lifetime;
	}

	public void Render(Vec v)
	{
		if (delay > 0.0)
		{
			return;
		}
		double sz = size * (1.0 - age / lifetime);
		Draw.Rect(v.x + pos.x - sz / 2.0, v.y + pos.y - sz / 2.0, sz, sz, color);
	}
}
