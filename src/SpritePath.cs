/*
 * Attribute holding a sprite file path, plus that path cut at its first dot.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class SpritePath : Attribute
{
	public string pathWithExt;

	public string path;

	public SpritePath(string pathWithExt)
	{
		this.pathWithExt = pathWithExt;
		this.path = pathWithExt.Split(".")[0];
	}
}
