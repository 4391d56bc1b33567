using FSPRO;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// The artifact reward screen: pick one of the offered artifacts, or skip it where allowed.
/// </summary>
public class ArtifactReward : Route, OnMouseDown
{
	public List<Artifact> artifacts = new List<Artifact>();

	public bool canSkip = true;

	public override bool GetShowCockpit() => false;

	public override void Render(G g)
	{
		Draw.Fill(Colors.black.fadeAlpha(0.85));
		Draw.Text(Loc.T("artifactReward.title", "Choose an artifact"), G.screenSize.x / 2.0, 30.0, DB.stapler, Colors.textBold, null, null, null, TAlign.Center);
		if (artifacts.Count == 0)
		{
			Draw.Text(Loc.T("artifactReward.none", "There are no artifacts to offer."), G.screenSize.x / 2.0, 110.0, null, Colors.textFaint, null, null, null, TAlign.Center);
		}
		for (int i = 0; i < artifacts.Count; i++)
		{
			Artifact artifact = artifacts[i];
			Box box = g.Push(new UIKey(UK.artifact_reward, i), new Rect(90.0, 60 + i * 34, 300.0, 30.0), null, false, false, false, ReticleMode.Quad, this);
			bool hover = box.IsHover();
			Draw.Rect(box.rect.x, box.rect.y, box.rect.w, box.rect.h, hover ? Colors.buttonBoxHover : Colors.buttonBoxNormal);
			Draw.Text("<c=artifact>" + artifact.GetLocName() + "</c>", box.rect.x + 6.0, box.rect.y + 5.0);
			Draw.Text(Loc.T("artifact." + artifact.Key() + ".desc", ""), box.rect.x + 6.0, box.rect.y + 14.0, null, Colors.textMain, null, null, box.rect.w - 12.0);
			g.Pop();
		}
		if (canSkip || artifacts.Count == 0)
		{
			SharedArt.ButtonText(g, new Vec(G.screenSize.x / 2.0 - 30.0, 230.0), new UIKey(UK.card_screen_button, 0), Loc.T("cardReward.skip", "Skip"), onMouseDown: this, width: 60.0);
			if (Input.GetKeyDown(Keys.Escape))
			{
				g.CloseRoute(this);
			}
		}
	}

	public void OnMouseDown(G g, Box b)
	{
		if (b.key is UIKey { k: UK.artifact_reward } key && key.v < artifacts.Count)
		{
			g.state.artifacts.Add(artifacts[key.v]);
			Audio.Play(Event.Click);
			g.CloseRoute(this);
		}
		else if (b.key is UIKey { k: UK.card_screen_button })
		{
			Audio.Play(Event.Click);
			g.CloseRoute(this);
		}
	}
}
