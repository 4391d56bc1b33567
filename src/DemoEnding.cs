/// <summary>
/// The demo variant's last screen, after its one zone's story ends: a thank-you, then back to the
/// main menu with the run counted.
/// </summary>
public class DemoEnding : Route, OnMouseDown
{
	public double age;

	public override bool GetShowCockpit() => false;

	public override MusicState? GetMusic(G g) => new MusicState
	{
		scene = Song.Birthday
	};

	public override void Render(G g)
	{
		age += g.dt;
		SharedArt.DrawEngineering(g);
		Color color = Colors.textBold.fadeAlpha(Mutil.Clamp(age, 0.0, 1.0));
		Draw.Text(Loc.T("demoEnding.title", "THANKS FOR PLAYING THE DEMO!"), 240.0, 90.0, DB.stapler, color, null, null, null, TAlign.Center);
		Draw.Text(Loc.T("demoEnding.body", "Your journey continues in the full game."), 240.0, 120.0, null, Colors.textMain.fadeAlpha(Mutil.Clamp(age - 1.0, 0.0, 1.0)), null, null, null, TAlign.Center);
		SharedArt.ButtonText(g, new Vec(190.0, 170.0), UK.demoEnding_continue, Loc.T("demoEnding.continue", "Main Menu"), null, null, false, this, null, null, null, null, true, false, false, false, Btn.A, null, null, null, 0, 100.0);
	}

	public void OnMouseDown(G g, Box b)
	{
		Audio.Play(FSPRO.Event.Click);
		RunSummary.EndRun(g, won: false);
	}
}
