using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Backdrop layers made of things scattered on a grid: each grid cell holds one sprite, picked,
/// nudged and turned by a hash of the cell, so a layer looks the same every frame and scrolls with
/// its offset.
/// </summary>
public static class Voronois
{
	private static double Hash(int i, int j, int k) => Mutil.Rand(i * 7919.0 + j * 104729.0 + k * 1299709.0);

	/// <summary>
	/// Fills the area (its size, around center) with one of the sprites per cell of cellSize; the
	/// grid sits at offset, jitter nudges each sprite within its cell (1 = up to half a cell).
	/// pivot is the point of the sprite put on its spot (default its centre).
	/// </summary>
	public static void ScatterVoronoi(G g, List<Spr> sprites, Vec cellSize, double jitter, Vec areaSize, Vec center, Vec? offset = null, Vec? pivot = null, Vec? scale = null, BlendState? blend = null, Color? color = null, bool randomFlipX = false, bool randomFlipY = false, bool randomRotation = false, bool randomQuarterTurns = false, bool flipX = false, bool flipY = false, double spin = 0.0)
	{
		if (sprites.Count == 0 || cellSize.x <= 0.0 || cellSize.y <= 0.0)
		{
			return;
		}
		Vec vec = offset ?? Vec.Zero;
		Vec vec2 = center - areaSize / 2.0 - cellSize * (1.0 + jitter);
		Vec vec3 = center + areaSize / 2.0 + cellSize * (1.0 + jitter);
		int num = (int)Math.Floor((vec2.x - vec.x) / cellSize.x);
		int num2 = (int)Math.Ceiling((vec3.x - vec.x) / cellSize.x);
		int num3 = (int)Math.Floor((vec2.y - vec.y) / cellSize.y);
		int num4 = (int)Math.Ceiling((vec3.y - vec.y) / cellSize.y);
		for (int i = num; i <= num2; i++)
		{
			for (int j = num3; j <= num4; j++)
			{
				Spr value = sprites[(int)(Hash(i, j, 0) * sprites.Count) % sprites.Count];
				Vec vec4 = new Vec(Hash(i, j, 1) - 0.5, Hash(i, j, 2) - 0.5) * jitter;
				Vec vec5 = vec + new Vec((i + vec4.x) * cellSize.x, (j + vec4.y) * cellSize.y);
				double num5 = spin * g.state.time;
				if (randomRotation)
				{
					num5 += Hash(i, j, 3) * Math.PI * 2.0;
				}
				if (randomQuarterTurns)
				{
					num5 += Math.Floor(Hash(i, j, 4) * 4.0) * Math.PI / 2.0;
				}
				bool flag = flipX ^ (randomFlipX && Hash(i, j, 5) < 0.5);
				bool flag2 = flipY ^ (randomFlipY && Hash(i, j, 6) < 0.5);
				Draw.Sprite(value, vec5.x, vec5.y, flag, flag2, num5, null, pivot ?? new Vec(0.5, 0.5), scale, null, color, blend);
			}
		}
	}

	/// <summary>
	/// A star field: about density stars per 100x100 pixels of the area, scrolled by offset and
	/// wrapped around. Stars twinkle with age; bright ones are bigger.
	/// </summary>
	public static void RenderStarsMap(G g, double age, double density, Vec center, Vec size, Vec offset, bool bright = false, bool twinkle = false)
	{
		int num = (int)(density * size.x * size.y / 10000.0);
		Vec vec = center - size / 2.0;
		for (int i = 0; i < num; i++)
		{
			double num2 = Mutil.Rand(i * 3.1 + 0.5);
			double num3 = Mutil.Rand(i * 5.7 + 1.5);
			double num4 = Mutil.Rand(i * 9.3 + 2.5);
			double num5 = 0.2 + 0.8 * num4 * num4;
			double num6 = Mutil.Mod(num2 * size.x + offset.x * num5, size.x) + vec.x;
			double num7 = Mutil.Mod(num3 * size.y + offset.y * num5, size.y) + vec.y;
			double num8 = num5 * (bright ? 1.0 : 0.7);
			if (twinkle)
			{
				num8 *= 0.75 + 0.25 * Math.Sin(age * (1.0 + num4 * 3.0) + i);
			}
			Color color = new Color(0.8 + 0.2 * num3, 0.85, 0.8 + 0.2 * num2).gain(num8);
			if (num4 > 0.9)
			{
				BGComponents.Star(new Vec(num6, num7), color, 1.0 + num4, 1.0);
			}
			Draw.Rect(Math.Round(num6), Math.Round(num7), 1.0, 1.0, color, BlendMode.Add);
		}
	}

	/// <summary>
	/// Specks of dust drifting slowly through the area, wrapped around its edges.
	/// </summary>
	public static void DustMotes(G g, int count, Color color, double t, Vec center, Vec size)
	{
		Vec vec = center - size / 2.0;
		for (int i = 0; i < count; i++)
		{
			double num = Mutil.Rand(i * 2.3 + 0.1);
			double num2 = Mutil.Rand(i * 4.1 + 0.2);
			Vec vec2 = new Vec(Mutil.Rand(i * 6.7 + 0.3) - 0.5, Mutil.Rand(i * 8.9 + 0.4) - 0.5) * 8.0;
			double x = Mutil.Mod(num * size.x + vec2.x * t, size.x) + vec.x;
			double y = Mutil.Mod(num2 * size.y + vec2.y * t + Math.Sin(t + i) * 2.0, size.y) + vec.y;
			Draw.Rect(Math.Round(x), Math.Round(y), 1.0, 1.0, color.fadeAlpha(0.3 + 0.4 * Mutil.Rand(i + 0.7)));
		}
	}
}
