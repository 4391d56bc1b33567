/// <summary>
/// What the music should be: a song, with combat from 0 (calm) to 1 (full fight).
/// </summary>
public struct MusicState
{
	public Song scene;

	public double combat;

	public bool ignoreSeekSpeed;

	public bool noTransition;
}
