/// <summary>
/// The artifact reward screen: pick one of the offered artifacts, or skip it where allowed.
/// </summary>
public class ArtifactReward : RewardScreen
{
	public List<Artifact> artifacts = new List<Artifact>();

	public override string Title() => Loc.T("artifactReward.title", "Choose an artifact");

	public override string NoneText() => Loc.T("artifactReward.none", "There are no artifacts to offer.");

	public override double SkipY() => 230.0;

	/// <summary>
	/// Draws one 300x30 box per offer, 34 units apart from y 60 (so the third offer sits at y 128).
	/// Each box is keyed by its list index so a click maps back to it, and hovering brightens it.
	/// Returns how many offers were drawn.
	/// </summary>
	public override int RenderOffers(G g)
	{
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
		return artifacts.Count;
	}

	public override void OnMouseDown(G g, Box b)
	{
		// A click on an offer box whose index is still in range adds that artifact object to the
		// run and closes the screen. Any other box goes to the base screen's handling.
		if (b.key is UIKey { k: UK.artifact_reward } key && key.v < artifacts.Count)
		{
			g.state.artifacts.Add(artifacts[key.v]);
			Audio.Play(FSPRO.Event.Click);
			g.CloseRoute(this);
		}
		else
		{
			base.OnMouseDown(g, b);
		}
	}
}
