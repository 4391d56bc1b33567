/// <summary>
/// One-off sprays of particles: a ship blowing up, a drone appearing, a status ticking.
/// </summary>
public static class ParticleBursts
{
	/// <summary>
	/// Sparks and smoke all over the ship's rect (combat-world pixels).
	/// </summary>
	public static void ShipExplosion(State s, Rect rect)
	{
		s.AddShake();
		double top = Math.Min(rect.y, rect.y + rect.h);
		for (int i = 0; i < 80; i++)
		{
			Vec pos = new Vec(rect.x + Mutil.NextRand() * rect.w, top + Mutil.NextRand() * Math.Abs(rect.h));
			bool spark = i % 2 == 0;
			PFX.combatAdd.Add(new Particle
			{
				pos = pos,
				vel = Mutil.RandVel() * (spark ? 120.0 : 40.0),
				dragCoef = spark ? 2.0 : 4.0,
				size = spark ? (1.0 + Mutil.NextRand() * 2.0) : (3.0 + Mutil.NextRand() * 4.0),
				delay = Mutil.NextRand() * 0.6,
				lifetime = 0.4 + Mutil.NextRand() * 0.8,
				color = spark ? new Color(1.0, 0.6, 0.1) : new Color(0.4, 0.4, 0.45, 0.8)
			});
		}
	}

	/// <summary>
	/// A ring of blue dots where a midrow object appears in column worldX.
	/// </summary>
	public static void DroneSpawn(int worldX, bool fromPlayer)
	{
		Vec center = new Vec(worldX * 16 + 8, Combat.MIDROW_Y);
		for (int i = 0; i < 16; i++)
		{
			Vec dir = Mutil.RandVel().normalized();
			PFX.combatAdd.Add(new Particle
			{
				pos = center + dir * 4.0,
				vel = dir * 40.0 + new Vec(0.0, fromPlayer ? -10.0 : 10.0),
				dragCoef = 4.0,
				size = 2.0,
				lifetime = 0.4 + Mutil.NextRand() * 0.3,
				color = new Color(0.4, 0.8, 1.0)
			});
		}
	}

	/// <summary>
	/// Green drips from a status icon (screen pixels).
	/// </summary>
	public static void Corrosion(Vec pos) => Burst(pos, new Color(0.3, 1.0, 0.2), new Vec(0.0, 30.0));

	/// <summary>
	/// Orange embers rising from a status icon (screen pixels).
	/// </summary>
	public static void Heat(Vec pos) => Burst(pos, new Color(1.0, 0.45, 0.1), new Vec(0.0, -30.0));

	private static void Burst(Vec pos, Color color, Vec drift)
	{
		for (int i = 0; i < 10; i++)
		{
			PFX.screenSpaceAlpha.Add(new Particle
			{
				pos = pos,
				vel = Mutil.RandVel() * 40.0,
				dragVel = drift,
				dragCoef = 5.0,
				size = 1.0 + Mutil.NextRand(),
				lifetime = 0.4 + Mutil.NextRand() * 0.4,
				color = color
			});
		}
	}
}
