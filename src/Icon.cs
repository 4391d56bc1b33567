/// <summary>
/// An action's icon on a card or intent: the sprite, an optional number beside it, its colour and
/// whether it is drawn upside down (aimed at the player).
/// </summary>
public struct Icon
{
	public Spr path;

	public int? number;

	public Color color;

	public bool flipY;

	public Icon(Spr path, int? number, Color color, bool flipY = false)
	{
		this.path = path;
		this.number = number;
		this.color = color;
		this.flipY = flipY;
	}
}
