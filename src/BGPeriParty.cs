/*
 * Shows a party scene whose state flips once OnAction receives "cake_drop". From then on, Render
 * calls Audio.Auto with the cake-drop event every frame, and GetMusicState returns silence instead
 * of the birthday song.
 */
using FSPRO;

public class BGPeriParty : BG
{
	public bool cakeFell;

	public override void OnAction(State s, string action)
	{
		if (action == "cake_drop")
		{
			cakeFell = true;
		}
	}

	public override void Render(G g, double t, Vec offset)
	{
		Draw.Sprite(Spr.bg_periParty, 0.0, 0.0);
		Glow.Draw(new Vec(240, 0), 1000.0, new Color(1.0, 0, 1.0, 1.0).gain(0.3));
		BGComponents.Letterbox(1.0);
		if (cakeFell)
		{
			Audio.Auto(Event.Scenes_CakeDrop);
		}
	}

	public MusicState GetMusicState()
	{
		if (cakeFell)
		{
			return new MusicState
			{
				scene = Song.Silence
			};
		}
		return new MusicState
		{
			scene = Song.Birthday
		};
	}
}
