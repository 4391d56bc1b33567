using Microsoft.Xna.Framework.Graphics;

// Stand-in for torberel.text, the outside text library the game draws its text with (Font, TAlign).
// Its fonts can't be had here: this one is a small pixel font of its own.
namespace torberel.text;

/// <summary>
/// A pixel font: glyphs of 3x5 pixels baked into a texture at load (there is no font art), drawn
/// at a whole-pixel scale. Lower case is drawn with the capitals; other characters as '?'.
/// </summary>
public class Font
{
	public const int GLYPH_W = 3;

	public const int GLYPH_H = 5;

	/// <summary>
	/// Five rows a glyph, top first, each an octal digit: 4 is the left pixel, 2 the middle, 1 the
	/// right. Characters from ' ' to '~' in order.
	/// </summary>
	private static readonly string[] glyphs = ("00000 22202 55000 57575 27272 51245 25253 22000 12221 42224 05250 02720 00024 00700 00002 11244 "
		+ "75557 26227 71747 71317 55711 74717 74757 71111 75757 75717 02020 02024 12421 07070 42124 71202 "
		+ "25743 25755 65656 34443 65556 74647 74644 34553 55755 72227 11153 55655 44447 57755 65555 25552 "
		+ "65644 25553 65655 34216 72222 55557 55552 55775 55255 55222 71247 64446 44211 32223 25000 00007 "
		+ "42000 25755 65656 34443 65556 74647 74644 34553 55755 72227 11153 55655 44447 57755 65555 25552 "
		+ "65644 25553 65655 34216 72222 55557 55552 55775 55255 55222 71247 32623 22222 62326 00630").Split(' ');

	public static Texture2D? atlas;

	public int scale;

	public Font(int scale)
	{
		this.scale = scale;
	}

	public double Advance => (GLYPH_W + 1) * scale;

	public double LineHeight => (GLYPH_H + 2) * scale;

	public static int GlyphIndex(char c) => (c >= ' ' && c <= '~') ? (c - ' ') : ('?' - ' ');

	/// <summary>
	/// Bakes every glyph side by side into one white-on-clear texture.
	/// </summary>
	public static void MakeAtlas(GraphicsDevice gd)
	{
		int atlasWidth = glyphs.Length * GLYPH_W;
		Microsoft.Xna.Framework.Color[] pixels = new Microsoft.Xna.Framework.Color[atlasWidth * GLYPH_H];
		for (int i = 0; i < glyphs.Length; i++)
		{
			for (int j = 0; j < GLYPH_H; j++)
			{
				int rowBits = glyphs[i][j] - '0';
				for (int k = 0; k < GLYPH_W; k++)
				{
					if ((rowBits & (4 >> k)) != 0)
					{
						pixels[j * atlasWidth + i * GLYPH_W + k] = Microsoft.Xna.Framework.Color.White;
					}
				}
			}
		}
		atlas = new Texture2D(gd, atlasWidth, GLYPH_H);
		atlas.SetData(pixels);
	}
}
