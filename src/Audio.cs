using FMOD;

/// <summary>
/// Sound effects and music: each sound and the song a route asks for (GetMusic) go to FMOD Studio.
/// No FMOD banks or audio device ship with this build: the stand-in in stubs/ keeps and logs them.
/// </summary>
public class Audio
{
	public static Audio? inst;

	public MusicState? music;

	private HashSet<GUID> playedThisFrame = new HashSet<GUID>();

	private HashSet<GUID> autoThisFrame = new HashSet<GUID>();

	private HashSet<GUID> autoLastFrame = new HashSet<GUID>();

	/// <summary>
	/// A unique sound plays at most once a frame, however many ask for it.
	/// </summary>
	public static void Play(GUID? evt, bool unique = false)
	{
		if (evt.HasValue && inst != null && inst.playedThisFrame.Add(evt.Value) | !unique)
		{
			Studio.PlayOneShot(evt.Value);
		}
	}

	/// <summary>
	/// For a sound asked for every frame while something lasts: it plays when first asked for, and
	/// again only after a frame that didn't ask.
	/// </summary>
	public static void Auto(GUID evt)
	{
		if (inst != null && inst.autoThisFrame.Add(evt) && !inst.autoLastFrame.Contains(evt))
		{
			Play(evt);
		}
	}

	/// <summary>
	/// Once a frame: the frame's song goes to the engine when it changes.
	/// </summary>
	public void Update(MusicState? next)
	{
		playedThisFrame.Clear();
		(autoLastFrame, autoThisFrame) = (autoThisFrame, autoLastFrame);
		autoThisFrame.Clear();
		if (!next.Equals(music))
		{
			music = next;
			Studio.SetMusic(next.HasValue ? $"{next.Value.scene}:{next.Value.combat:0.##}" : null);
		}
	}
}
