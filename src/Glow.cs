using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// A soft round light drawn additively: a radial falloff stretched to size (a diameter, or a
/// width and height) around a centre. With no glow art, the falloff is made once at first use.
/// </summary>
public static class Glow
{
	private const int TEX_SIZE = 64;

	private static Texture2D? tex;

	public static void Draw(Vec center, double size, Color color)
	{
		Draw(center, new Vec(size, size), color);
	}

	public static void Draw(Vec center, Vec size, Color color)
	{
		Texture2D? t = GetTexture();
		if (t == null)
		{
			return;
		}
		global::Draw.Sprite(t, center.x, center.y, originRel: new Vec(0.5, 0.5), scale: size / TEX_SIZE, color: color, blend: BlendMode.Add);
	}

	private static Texture2D? GetTexture()
	{
		GraphicsDevice? gd = MG.inst?.GraphicsDevice;
		if (tex == null && gd != null)
		{
			tex = new Texture2D(gd, TEX_SIZE, TEX_SIZE);
			Microsoft.Xna.Framework.Color[] data = new Microsoft.Xna.Framework.Color[TEX_SIZE * TEX_SIZE];
			for (int y = 0; y < TEX_SIZE; y++)
			{
				for (int x = 0; x < TEX_SIZE; x++)
				{
					double d = new Vec(x + 0.5 - TEX_SIZE / 2.0, y + 0.5 - TEX_SIZE / 2.0).len() / (TEX_SIZE / 2.0);
					float v = (float)Math.Pow(Math.Max(0.0, 1.0 - d), 2.0);
					data[y * TEX_SIZE + x] = new Microsoft.Xna.Framework.Color(v, v, v, v);
				}
			}
			tex.SetData(data);
		}
		return tex;
	}
}
