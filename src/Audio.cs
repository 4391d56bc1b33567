using FMOD;

/// <summary>
/// Sound effects and music through FMOD Studio. No FMOD banks or audio device ship with this build:
/// the FMOD stand-in in stubs/ names the events and plays nothing.
/// </summary>
public class Audio
{
	public static Audio? inst;

	public MusicState? music;

	public List<GUID> playedThisFrame = new List<GUID>();

	public static void Play(GUID? evt, bool unique = false)
	{
		if (evt.HasValue && inst != null && (!unique || !inst.playedThisFrame.Contains(evt.Value)))
		{
			inst.playedThisFrame.Add(evt.Value);
			Studio.PlayOneShot(evt.Value);
		}
	}

	/// <summary>
	/// For a sound asked for every frame while something lasts: plays it once, not again until a
	/// frame passes without it.
	/// </summary>
	public static void Auto(GUID evt)
	{
		Play(evt, unique: true);
	}

	public void Update(MusicState? next)
	{
		playedThisFrame.Clear();
		music = next;
	}
}
