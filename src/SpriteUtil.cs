/// <summary>
/// Drawing helpers for stretchable UI frames.
/// </summary>
public static class SpriteUtil
{
	/// <summary>
	/// Draws a frame w by h at (x, y) from a sprite srcW wide: its left and right columns (left, right
	/// pixels wide) as they are, its middle stretched between them.
	/// </summary>
	public static void ThreeSlice(Spr spr, int x, int y, int w, int h, int srcW, int left, int right, Color color)
	{
		Microsoft.Xna.Framework.Graphics.Texture2D? tex = DB.GetTexture(spr);
		if (tex == null)
		{
			return;
		}
		if (tex == DB.placeholder)
		{
			// No art: a dark panel with a one-pixel border in the colour.
			Draw.Rect(x, y, w, h, color);
			Draw.Rect(x + 1, y + 1, w - 2, h - 2, Colors.black);
			return;
		}
		int texW = Math.Min(srcW, tex.Width);
		int texH = tex.Height;
		double sy = (double)h / texH;
		int mid = Math.Max(1, texW - left - right);
		Draw.Sprite(tex, x, y, pixelRect: new Rect(0.0, 0.0, left, texH), scale: new Vec(1.0, sy), color: color);
		Draw.Sprite(tex, x + left, y, pixelRect: new Rect(left, 0.0, mid, texH), scale: new Vec((double)Math.Max(0, w - left - right) / mid, sy), color: color);
		Draw.Sprite(tex, x + w - right, y, pixelRect: new Rect(texW - right, 0.0, right, texH), scale: new Vec(1.0, sy), color: color);
	}
}
