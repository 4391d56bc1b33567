// Stand-in for FMOD Studio, the audio engine, and for FSPRO, the game's list of FMOD events.
// There is no audio device and no sound banks here: events are named, and what is played is kept
// (the last sounds, the song) and logged, not heard.
namespace FMOD
{
	/// <summary>
	/// FMOD's own GUID holds a 128-bit id in four int fields; this stub holds the event path string
	/// instead, and ToString returns that path.
	/// </summary>
	public struct GUID
	{
		public string path;

		public GUID(string path)
		{
			this.path = path;
		}

		public override string ToString() => path;
	}

	public static class Studio
	{
		public static List<GUID> lastPlayed = new List<GUID>();

		public static string? music;

		public static void PlayOneShot(GUID evt)
		{
			lastPlayed.Add(evt);
			if (lastPlayed.Count > 16)
			{
				lastPlayed.RemoveAt(0);
			}
			Log.Line("sound " + evt.path);
		}

		public static void SetMusic(string? song)
		{
			music = song;
			Log.Line("music " + (song ?? "none"));
		}
	}
}

namespace FSPRO
{
	public static class Event
	{
		public static readonly FMOD.GUID Babble_chunk = new("event:/Babble/chunk");
		public static readonly FMOD.GUID Babble_default = new("event:/Babble/default");
		public static readonly FMOD.GUID Babble_dizzy = new("event:/Babble/dizzy");
		public static readonly FMOD.GUID Babble_nerd = new("event:/Babble/nerd");
		public static readonly FMOD.GUID Babble_peri = new("event:/Babble/peri");
		public static readonly FMOD.GUID Babble_periBaby = new("event:/Babble/periBaby");
		public static readonly FMOD.GUID Babble_riggs = new("event:/Babble/riggs");
		public static readonly FMOD.GUID Babble_scrap = new("event:/Babble/scrap");
		public static readonly FMOD.GUID CardHandling = new("event:/CardHandling");
		public static readonly FMOD.GUID Click = new("event:/Click");
		public static readonly FMOD.GUID Drones_MissileLaunch = new("event:/Drones/MissileLaunch");
		public static readonly FMOD.GUID Hits_DroneCollision = new("event:/Hits/DroneCollision");
		public static readonly FMOD.GUID Hits_HitHurt = new("event:/Hits/HitHurt");
		public static readonly FMOD.GUID Hover = new("event:/Hover");
		public static readonly FMOD.GUID Scenes_CakeDrop = new("event:/Scenes/CakeDrop");
		public static readonly FMOD.GUID Status_CorrodeApply = new("event:/Status/CorrodeApply");
		public static readonly FMOD.GUID Status_CorrodeHurt = new("event:/Status/CorrodeHurt");
		public static readonly FMOD.GUID Status_EvadeDown = new("event:/Status/EvadeDown");
		public static readonly FMOD.GUID Status_EvadeUp = new("event:/Status/EvadeUp");
		public static readonly FMOD.GUID Status_PowerDown = new("event:/Status/PowerDown");
		public static readonly FMOD.GUID Status_PowerUp = new("event:/Status/PowerUp");
		public static readonly FMOD.GUID Status_ShieldDown = new("event:/Status/ShieldDown");
		public static readonly FMOD.GUID Status_ShieldUp = new("event:/Status/ShieldUp");
		public static readonly FMOD.GUID Status_Stun = new("event:/Status/Stun");
		public static readonly FMOD.GUID Status_TempshieldDown = new("event:/Status/TempshieldDown");
		public static readonly FMOD.GUID Status_TempshieldUp = new("event:/Status/TempshieldUp");
		public static readonly FMOD.GUID TogglePart = new("event:/TogglePart");
		public static readonly FMOD.GUID WarpZone = new("event:/WarpZone");
	}
}

