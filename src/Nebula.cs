using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// A texture tiled over the whole screen and scrolled by an offset, for clouds, gas and haze. A
/// sprite with no art (the placeholder outline) is not stretched over the screen.
/// </summary>
public static class Nebula
{
	/// <summary>
	/// Tiles the sprite, stretched to size, over the screen, moved by offset.
	/// </summary>
	public static void Render(G g, Spr spr, Vec size, Vec offset, Color? color = null, BlendState? blend = null)
	{
		Texture2D texture = DB.GetTexture(spr);
		if (texture != null && texture != DB.placeholder)
		{
			Tile(texture, texture.Bounds.Width, texture.Bounds.Height, size, offset, color, blend, SamplerState.PointWrap, null);
		}
	}

	/// <summary>
	/// As Render, but smoothly stretched: the middle part of the sprite, srcSize pixels wide and
	/// high, fills each tile of size.
	/// </summary>
	public static void RenderSmoothScaled(G g, Spr spr, Vec size, Vec srcSize, Vec offset, Color? color = null, BlendState? blend = null)
	{
		Texture2D texture = DB.GetTexture(spr);
		if (texture != null && texture != DB.placeholder)
		{
			double srcW = Math.Clamp(srcSize.x, 1.0, texture.Bounds.Width);
			double srcH = Math.Clamp(srcSize.y, 1.0, texture.Bounds.Height);
			Rect srcRect = new Rect(Math.Floor((texture.Bounds.Width - srcW) / 2.0), Math.Floor((texture.Bounds.Height - srcH) / 2.0), Math.Max(1.0, Math.Round(srcW)), Math.Max(1.0, Math.Round(srcH)));
			Tile(texture, srcRect.w, srcRect.h, size, offset, color, blend, SamplerState.LinearClamp, srcRect);
		}
	}

	private static void Tile(Texture2D tex, double texW, double texH, Vec size, Vec offset, Color? color, BlendState? blend, SamplerState sampler, Rect? pixelRect)
	{
		if (size.x <= 0.0 || size.y <= 0.0)
		{
			return;
		}
		Vec scale = new Vec(size.x / texW, size.y / texH);
		double startX = Mutil.Mod(offset.x, size.x) - size.x;
		double startY = Mutil.Mod(offset.y, size.y) - size.y;
		for (double tileX = startX; tileX < G.screenSize.x; tileX += size.x)
		{
			for (double tileY = startY; tileY < G.screenSize.y; tileY += size.y)
			{
				Draw.Sprite(tex, tileX, tileY, scale: scale, pixelRect: pixelRect, color: color, blend: blend, samplerState: sampler);
			}
		}
	}
}
