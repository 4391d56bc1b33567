// Part of the torberel.text stand-in (see Font.cs).
namespace torberel.text;

public enum TAlign
{
	Left,
	Center,
	Right
}
