/*
 * Draws sprites, solid rectangles and pixel-font text through MG's one shared SpriteBatch, opening
 * and closing its Begin/End pairs itself. StartAutoBatchFrame and EndAutoBatchFrame bracket a
 * frame, and every draw in between goes through Batch, which reopens the batch only when blend,
 * sampler or effect changes. Rect and Fill stretch the 1×1 pixel texture, so they draw nothing
 * until DB.LoadSprites has made it. Text first lays characters out with Layout, then draws each
 * glyph as a slice of the font atlas.
 */
using Microsoft.Xna.Framework.Graphics;
using XnaRect = Microsoft.Xna.Framework.Rectangle;
using XnaVec = Microsoft.Xna.Framework.Vector2;

/// <summary>
/// Immediate drawing in game pixels through MG's sprite batch. A change of blend or sampler starts
/// a new batch group.
/// </summary>
public static class Draw
{
	/// <summary>
	/// Goes up by one each time Batch begins a group; nothing in this class resets it.
	/// </summary>
	public static int spriteBatchGroups;

	public static int mgReportedDrawCalls;

	public static int spritesThisFrame;

	public static Texture2D? pixel;

	/// <summary>
	/// True while the shared batch has a Begin without its End.
	/// </summary>
	private static bool begun;

	private static BlendState? curBlend;

	private static SamplerState? curSampler;

	private static Effect? curEffect;

	public static void StartAutoBatchFrame()
	{
		// Clearing begun is enough to make the frame's first draw call Begin again, whatever
		// curSampler and curEffect still hold.
		begun = false;
		curBlend = null;
	}

	public static void EndAutoBatchFrame()
	{
		// SpriteBatch.End throws without a matching Begin, so End is called only if a draw opened
		// a batch this frame.
		if (begun)
		{
			MG.inst.sb.End();
		}
		begun = false;
	}

	private static SpriteBatch Batch(BlendState? blend, SamplerState? sampler, Effect? effect)
	{
		// Null becomes Normal and PointClamp before the comparison, so passing null and passing
		// those two states explicitly share one group.
		blend ??= BlendMode.Normal;
		sampler ??= SamplerState.PointClamp;
		SpriteBatch sb = MG.inst.sb;
		if (!begun || blend != curBlend || sampler != curSampler || effect != curEffect)
		{
			if (begun)
			{
				sb.End();
			}
			// Deferred mode draws in call order, and each new group gets the current camera
			// matrix.
			sb.Begin(SpriteSortMode.Deferred, blend, sampler, null, null, effect, MG.inst.cameraMatrix);
			begun = true;
			curBlend = blend;
			curSampler = sampler;
			curEffect = effect;
			spriteBatchGroups++;
		}
		return sb;
	}

	/// <summary>
	/// Draws a sprite with its top-left at (x, y), or with the point originPx (in pixels) or
	/// originRel (a share of its size; pivot says the same) there instead.
	/// </summary>
	public static void Sprite(Spr? id, double x, double y, bool flipX = false, bool flipY = false, double rotation = 0.0, Vec? originPx = null, Vec? originRel = null, Vec? scale = null, Rect? pixelRect = null, Color? color = null, BlendState? blend = null, SamplerState? samplerState = null, Effect? effect = null, Vec? pivot = null)
	{
		if (!id.HasValue)
		{
			return;
		}
		// pivot is used only when originRel is null.
		Sprite(DB.GetTexture(id.Value), x, y, flipX, flipY, rotation, originPx, originRel ?? pivot, scale, pixelRect, color, blend, samplerState, effect);
	}

	public static void Sprite(Texture2D tex, double x, double y, bool flipX = false, bool flipY = false, double rotation = 0.0, Vec? originPx = null, Vec? originRel = null, Vec? scale = null, Rect? pixelRect = null, Color? color = null, BlendState? blend = null, SamplerState? samplerState = null, Effect? effect = null)
	{
		if (tex == null || MG.inst?.sb == null)
		{
			return;
		}
		XnaRect sourceRect = pixelRect.HasValue ? new XnaRect((int)pixelRect.Value.x, (int)pixelRect.Value.y, (int)pixelRect.Value.w, (int)pixelRect.Value.h) : tex.Bounds;
		// The origin is in source pixels, before scaling, and originPx wins over originRel. For
		// example, originRel (0.5, 0.5) on a 16×16 sprite gives (8, 8), which is its centre.
		Vec origin = originPx ?? (originRel.HasValue ? new Vec(originRel.Value.x * sourceRect.Width, originRel.Value.y * sourceRect.Height) : Vec.Zero);
		Vec drawScale = scale ?? Vec.One;
		SpriteEffects spriteEffects = (flipX ? SpriteEffects.FlipHorizontally : SpriteEffects.None) | (flipY ? SpriteEffects.FlipVertically : SpriteEffects.None);
		Batch(blend, samplerState, effect).Draw(tex, new XnaVec((float)x, (float)y), sourceRect, (color ?? Colors.white).ToMgColor(), (float)rotation, new XnaVec((float)origin.x, (float)origin.y), new XnaVec((float)drawScale.x, (float)drawScale.y), spriteEffects, 0f);
	}

	public static void Rect(double x, double y, double w, double h, Color? color = null, BlendState? blend = null)
	{
		// Scaling the 1×1 pixel by (w, h) makes a w×h block.
		Sprite(pixel, x, y, scale: new Vec(w, h), color: color, blend: blend);
	}

	public static void Fill(Color? color, BlendState? blend = null)
	{
		Rect(-100.0, -100.0, G.screenSize.x + 200.0, G.screenSize.y + 200.0, color, blend);
	}

	/// <summary>
	/// Draws text in a pixel font (pinch when none is given) and returns the rectangle it covers.
	/// &lt;c=name&gt;...&lt;/c&gt; colours a run with a Colors field; colorForce overrides every colour;
	/// maxWidth wraps at spaces; progress shows only that many characters (dialogue typing);
	/// dontDraw only measures.
	/// </summary>
	public static Rect Text(string str, double x, double y, Font? font = null, Color? color = null, Color? colorForce = null, double? progress = null, double? maxWidth = null, TAlign? align = null, bool dontDraw = false, int? lineHeight = null, Color? outline = null, BlendState? blend = null, SamplerState? samplerState = null, Effect? effect = null, bool dontSubstituteLocFont = false)
	{
		font ??= DB.pinch;
		List<List<(char, Color)>> lines = Layout(str ?? "", color ?? Colors.textMain, colorForce, font, maxWidth);
		double lineStep = lineHeight ?? font.LineHeight;
		// Subtracting font.scale leaves out the gap after the last glyph. For example, with an
		// advance of 6 and a scale of 1, three characters span 3×6−1 = 17.
		double width = lines.Count == 0 ? 0.0 : lines.Max((List<(char, Color)> l) => l.Count) * font.Advance - font.scale;
		// The count runs over the whole text, not per line. Spaces count, but tags and newlines do
		// not, because Layout never keeps them.
		int charsLeft = (int)(progress ?? double.MaxValue);
		for (int i = 0; i < lines.Count; i++)
		{
			double lineWidth = lines[i].Count * font.Advance - font.scale;
			double lineX = align switch
			{
				TAlign.Center => x - Math.Round(lineWidth / 2.0),
				TAlign.Right => x - lineWidth,
				_ => x,
			};
			for (int j = 0; j < lines[i].Count; j++)
			{
				// Once charsLeft reaches zero, it keeps going negative, so every later line breaks
				// at once too.
				if (dontDraw || charsLeft-- <= 0)
				{
					break;
				}
				(char c, Color col) = lines[i][j];
				// A space only moves the pen. With no atlas nothing is drawn, but the measured
				// rectangle is still returned.
				if (c == ' ' || Font.atlas == null)
				{
					continue;
				}
				Rect glyphRect = new Rect(Font.GlyphIndex(c) * Font.GLYPH_W, 0.0, Font.GLYPH_W, Font.GLYPH_H);
				double charX = lineX + j * font.Advance;
				double charY = y + i * lineStep;
				if (outline.HasValue)
				{
					// The four 1-pixel offsets are not scaled by font.scale. The copies are drawn
					// before the glyph, so the glyph sits on top.
					foreach (Vec offset in new Vec[4] { new Vec(-1, 0), new Vec(1, 0), new Vec(0, -1), new Vec(0, 1) })
					{
						Sprite(Font.atlas, charX + offset.x, charY + offset.y, scale: Vec.One * font.scale, pixelRect: glyphRect, color: outline, blend: blend);
					}
				}
				Sprite(Font.atlas, charX, charY, scale: Vec.One * font.scale, pixelRect: glyphRect, color: col, blend: blend, samplerState: samplerState, effect: effect);
			}
		}
		double left = align switch
		{
			TAlign.Center => x - width / 2.0,
			TAlign.Right => x - width,
			_ => x,
		};
		// For an empty string, Layout gives one empty line, so the width is −font.scale, clamped
		// to 0, and the height is one line.
		return new Rect(left, y, Math.Max(0.0, width), lines.Count * lineStep);
	}

	/// <summary>
	/// Splits text into lines of coloured characters, reading colour tags and wrapping words.
	/// </summary>
	public static List<List<(char, Color)>> Layout(string str, Color color, Color? colorForce, Font font, double? maxWidth)
	{
		// Starting with one empty line means the result is never empty.
		List<List<(char, Color)>> lines = new List<List<(char, Color)>> { new List<(char, Color)>() };
		// The bottom colour is never popped, so extra closing tags fall back to the base colour.
		Stack<Color> stack = new Stack<Color>();
		stack.Push(color);
		// A row of n characters is n×Advance−scale wide, so n ≤ (maxWidth+scale)/Advance. For
		// example, 292 with an advance of 6 and a scale of 1 gives 48.
		int maxChars = (maxWidth.HasValue ? Math.Max(1, (int)((maxWidth.Value + font.scale) / font.Advance)) : int.MaxValue);
		for (int i = 0; i < str.Length; i++)
		{
			char c = str[i];
			if (c == '<')
			{
				int tagEnd = str.IndexOf('>', i);
				if (tagEnd > 0 && str.Substring(i, tagEnd - i).StartsWith("<c="))
				{
					// An unknown name still pushes the current colour, so its closing tag pops the
					// right entry.
					stack.Push(Colors.ByName(str.Substring(i + 3, tagEnd - i - 3)) ?? stack.Peek());
					i = tagEnd;
					continue;
				}
				if (tagEnd > 0 && str.Substring(i, tagEnd - i + 1) == "</c>")
				{
					if (stack.Count > 1)
					{
						stack.Pop();
					}
					i = tagEnd;
					continue;
				}
			}
			if (c == '\n')
			{
				lines.Add(new List<(char, Color)>());
				continue;
			}
			List<(char, Color)> line = lines[^1];
			line.Add((c, colorForce ?? stack.Peek()));
			// For example, with maxChars 5, "ab cde" overflows at 'e'. "cde" moves to a new line
			// and the space is dropped, leaving "ab". With no space past index 0, only the last
			// character moves, which splits the word.
			if (line.Count > maxChars)
			{
				int lastSpace = line.FindLastIndex(((char, Color) p) => p.Item1 == ' ');
				List<(char, Color)> carried = (lastSpace > 0) ? line.Skip(lastSpace + 1).ToList() : line.Skip(line.Count - 1).ToList();
				line.RemoveRange(line.Count - carried.Count, carried.Count);
				if (lastSpace > 0)
				{
					line.RemoveAt(line.Count - 1);
				}
				lines.Add(carried);
			}
		}
		return lines;
	}
}
