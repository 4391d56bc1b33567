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
		Vec gridOffset = offset ?? Vec.Zero;
		Vec areaMin = center - areaSize / 2.0 - cellSize * (1.0 + jitter);
		Vec areaMax = center + areaSize / 2.0 + cellSize * (1.0 + jitter);
		int firstCol = (int)Math.Floor((areaMin.x - gridOffset.x) / cellSize.x);
		int lastCol = (int)Math.Ceiling((areaMax.x - gridOffset.x) / cellSize.x);
		int firstRow = (int)Math.Floor((areaMin.y - gridOffset.y) / cellSize.y);
		int lastRow = (int)Math.Ceiling((areaMax.y - gridOffset.y) / cellSize.y);
		for (int i = firstCol; i <= lastCol; i++)
		{
			for (int j = firstRow; j <= lastRow; j++)
			{
				Spr sprite = sprites[(int)(Hash(i, j, 0) * sprites.Count) % sprites.Count];
				Vec nudge = new Vec(Hash(i, j, 1) - 0.5, Hash(i, j, 2) - 0.5) * jitter;
				Vec spritePos = gridOffset + new Vec((i + nudge.x) * cellSize.x, (j + nudge.y) * cellSize.y);
				double rotation = spin * g.state.time;
				if (randomRotation)
				{
					rotation += Hash(i, j, 3) * Math.PI * 2.0;
				}
				if (randomQuarterTurns)
				{
					rotation += Math.Floor(Hash(i, j, 4) * 4.0) * Math.PI / 2.0;
				}
				bool spriteFlipX = flipX ^ (randomFlipX && Hash(i, j, 5) < 0.5);
				bool spriteFlipY = flipY ^ (randomFlipY && Hash(i, j, 6) < 0.5);
				Draw.Sprite(sprite, spritePos.x, spritePos.y, spriteFlipX, spriteFlipY, rotation, null, pivot ?? new Vec(0.5, 0.5), scale, null, color, blend);
			}
		}
	}

	/// <summary>
	/// A star field: about density stars per 100x100 pixels of the area, scrolled by offset and
	/// wrapped around. Stars twinkle with age; bright ones are bigger.
	/// </summary>
	public static void RenderStarsMap(G g, double age, double density, Vec center, Vec size, Vec offset, bool bright = false, bool twinkle = false)
	{
		int starCount = (int)(density * size.x * size.y / 10000.0);
		Vec topLeft = center - size / 2.0;
		for (int i = 0; i < starCount; i++)
		{
			double randX = Mutil.Rand(i * 3.1 + 0.5);
			double randY = Mutil.Rand(i * 5.7 + 1.5);
			double nearness = Mutil.Rand(i * 9.3 + 2.5);
			double parallax = 0.2 + 0.8 * nearness * nearness;
			double starX = Mutil.Mod(randX * size.x + offset.x * parallax, size.x) + topLeft.x;
			double starY = Mutil.Mod(randY * size.y + offset.y * parallax, size.y) + topLeft.y;
			double brightness = parallax * (bright ? 1.0 : 0.7);
			if (twinkle)
			{
				brightness *= 0.75 + 0.25 * Math.Sin(age * (1.0 + nearness * 3.0) + i);
			}
			Color color = new Color(0.8 + 0.2 * randY, 0.85, 0.8 + 0.2 * randX).gain(brightness);
			if (nearness > 0.9)
			{
				BGComponents.Star(new Vec(starX, starY), color, 1.0 + nearness, 1.0);
			}
			Draw.Rect(Math.Round(starX), Math.Round(starY), 1.0, 1.0, color, BlendMode.Add);
		}
	}

	/// <summary>
	/// Specks of dust drifting slowly through the area, wrapped around its edges.
	/// </summary>
	public static void DustMotes(G g, int count, Color color, double t, Vec center, Vec size)
	{
		Vec topLeft = center - size / 2.0;
		for (int i = 0; i < count; i++)
		{
			double randX = Mutil.Rand(i * 2.3 + 0.1);
			double randY = Mutil.Rand(i * 4.1 + 0.2);
			Vec drift = new Vec(Mutil.Rand(i * 6.7 + 0.3) - 0.5, Mutil.Rand(i * 8.9 + 0.4) - 0.5) * 8.0;
			double x = Mutil.Mod(randX * size.x + drift.x * t, size.x) + topLeft.x;
			double y = Mutil.Mod(randY * size.y + drift.y * t + Math.Sin(t + i) * 2.0, size.y) + topLeft.y;
			Draw.Rect(Math.Round(x), Math.Round(y), 1.0, 1.0, color.fadeAlpha(0.3 + 0.4 * Mutil.Rand(i + 0.7)));
		}
	}
}
