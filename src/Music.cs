public static class Music
{
	/// <summary>
	/// Silence, for screens out of the run such as the logbook.
	/// </summary>
	public static MusicState @void = new MusicState
	{
		scene = Song.Silence
	};
}
