using Microsoft.Xna.Framework.Graphics;
using XnaRect = Microsoft.Xna.Framework.Rectangle;
using XnaVec = Microsoft.Xna.Framework.Vector2;

/// <summary>
/// Immediate drawing in game pixels through MG's sprite batch. A change of blend or sampler starts
/// a new batch group.
/// </summary>
public static class Draw
{
	public static int spriteBatchGroups;

	public static int mgReportedDrawCalls;

	public static int spritesThisFrame;

	public static Texture2D? pixel;

	private static bool begun;

	private static BlendState? curBlend;

	private static SamplerState? curSampler;

	private static Effect? curEffect;

	public static void StartAutoBatchFrame()
	{
		begun = false;
		curBlend = null;
	}

	public static void EndAutoBatchFrame()
	{
		if (begun)
		{
			MG.inst.sb.End();
		}
		begun = false;
	}

	private static SpriteBatch Batch(BlendState? blend, SamplerState? sampler, Effect? effect)
	{
		blend ??= BlendMode.Normal;
		sampler ??= SamplerState.PointClamp;
		SpriteBatch sb = MG.inst.sb;
		if (!begun || blend != curBlend || sampler != curSampler || effect != curEffect)
		{
			if (begun)
			{
				sb.End();
			}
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
		Sprite(DB.GetTexture(id.Value), x, y, flipX, flipY, rotation, originPx, originRel ?? pivot, scale, pixelRect, color, blend, samplerState, effect);
	}

	public static void Sprite(Texture2D tex, double x, double y, bool flipX = false, bool flipY = false, double rotation = 0.0, Vec? originPx = null, Vec? originRel = null, Vec? scale = null, Rect? pixelRect = null, Color? color = null, BlendState? blend = null, SamplerState? samplerState = null, Effect? effect = null)
	{
		if (tex == null || MG.inst?.sb == null)
		{
			return;
		}
		XnaRect value = pixelRect.HasValue ? new XnaRect((int)pixelRect.Value.x, (int)pixelRect.Value.y, (int)pixelRect.Value.w, (int)pixelRect.Value.h) : tex.Bounds;
		Vec vec = originPx ?? (originRel.HasValue ? new Vec(originRel.Value.x * value.Width, originRel.Value.y * value.Height) : Vec.Zero);
		Vec vec2 = scale ?? Vec.One;
		SpriteEffects spriteEffects = (flipX ? SpriteEffects.FlipHorizontally : SpriteEffects.None) | (flipY ? SpriteEffects.FlipVertically : SpriteEffects.None);
		Batch(blend, samplerState, effect).Draw(tex, new XnaVec((float)x, (float)y), value, (color ?? Colors.white).ToMgColor(), (float)rotation, new XnaVec((float)vec.x, (float)vec.y), new XnaVec((float)vec2.x, (float)vec2.y), spriteEffects, 0f);
	}

	public static void Rect(double x, double y, double w, double h, Color? color = null, BlendState? blend = null)
	{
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
		double num = lineHeight ?? font.LineHeight;
		double num2 = lines.Count == 0 ? 0.0 : lines.Max((List<(char, Color)> l) => l.Count) * font.Advance - font.scale;
		int num3 = (int)(progress ?? double.MaxValue);
		for (int i = 0; i < lines.Count; i++)
		{
			double num4 = lines[i].Count * font.Advance - font.scale;
			double num5 = align switch
			{
				TAlign.Center => x - Math.Round(num4 / 2.0),
				TAlign.Right => x - num4,
				_ => x,
			};
			for (int j = 0; j < lines[i].Count; j++)
			{
				if (dontDraw || num3-- <= 0)
				{
					break;
				}
				(char c, Color col) = lines[i][j];
				if (c == ' ' || Font.atlas == null)
				{
					continue;
				}
				Rect value = new Rect(Font.GlyphIndex(c) * Font.GLYPH_W, 0.0, Font.GLYPH_W, Font.GLYPH_H);
				double num6 = num5 + j * font.Advance;
				double num7 = y + i * num;
				if (outline.HasValue)
				{
					foreach (Vec item in new Vec[4] { new Vec(-1, 0), new Vec(1, 0), new Vec(0, -1), new Vec(0, 1) })
					{
						Sprite(Font.atlas, num6 + item.x, num7 + item.y, scale: Vec.One * font.scale, pixelRect: value, color: outline, blend: blend);
					}
				}
				Sprite(Font.atlas, num6, num7, scale: Vec.One * font.scale, pixelRect: value, color: col, blend: blend, samplerState: samplerState, effect: effect);
			}
		}
		double num8 = align switch
		{
			TAlign.Center => x - num2 / 2.0,
			TAlign.Right => x - num2,
			_ => x,
		};
		return new Rect(num8, y, Math.Max(0.0, num2), lines.Count * num);
	}

	/// <summary>
	/// Splits text into lines of coloured characters, reading colour tags and wrapping words.
	/// </summary>
	public static List<List<(char, Color)>> Layout(string str, Color color, Color? colorForce, Font font, double? maxWidth)
	{
		List<List<(char, Color)>> list = new List<List<(char, Color)>> { new List<(char, Color)>() };
		Stack<Color> stack = new Stack<Color>();
		stack.Push(color);
		int num = (maxWidth.HasValue ? Math.Max(1, (int)((maxWidth.Value + font.scale) / font.Advance)) : int.MaxValue);
		for (int i = 0; i < str.Length; i++)
		{
			char c = str[i];
			if (c == '<')
			{
				int num2 = str.IndexOf('>', i);
				if (num2 > 0 && str.Substring(i, num2 - i).StartsWith("<c="))
				{
					stack.Push(Colors.ByName(str.Substring(i + 3, num2 - i - 3)) ?? stack.Peek());
					i = num2;
					continue;
				}
				if (num2 > 0 && str.Substring(i, num2 - i + 1) == "</c>")
				{
					if (stack.Count > 1)
					{
						stack.Pop();
					}
					i = num2;
					continue;
				}
			}
			if (c == '\n')
			{
				list.Add(new List<(char, Color)>());
				continue;
			}
			List<(char, Color)> list2 = list[^1];
			list2.Add((c, colorForce ?? stack.Peek()));
			if (list2.Count > num)
			{
				int num3 = list2.FindLastIndex(((char, Color) p) => p.Item1 == ' ');
				List<(char, Color)> list3 = (num3 > 0) ? list2.Skip(num3 + 1).ToList() : list2.Skip(list2.Count - 1).ToList();
				list2.RemoveRange(list2.Count - list3.Count, list3.Count);
				if (num3 > 0)
				{
					list2.RemoveAt(list2.Count - 1);
				}
				list.Add(list3);
			}
		}
		return list;
	}
}
