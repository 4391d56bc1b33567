public enum TAlign
{
	Left,
	Center,
	Right
}
