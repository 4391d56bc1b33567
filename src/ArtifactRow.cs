/// <summary>
/// The player's artifacts along the top right of the screen during a run: a short tag each, the
/// name and what it does on hover.
/// </summary>
public static class ArtifactRow
{
	public static void Render(G g)
	{
		List<Artifact> artifacts = g.state.EnumerateAllArtifacts();
		for (int i = 0; i < artifacts.Count; i++)
		{
			Artifact artifact = artifacts[i];
			Box box = g.Push(null, new Rect(G.screenSize.x - 18.0 * (artifacts.Count - i) - 2.0, 2.0, 16.0, 9.0));
			Draw.Rect(box.rect.x, box.rect.y, box.rect.w, box.rect.h, Colors.black.fadeAlpha(0.8));
			Draw.Rect(box.rect.x, box.rect.y + box.rect.h - 1.0, box.rect.w, 1.0, Colors.artifact);
			artifact.pulse = Math.Max(0.0, artifact.pulse - g.dt);
			if (artifact.pulse > 0.0)
			{
				Draw.Rect(box.rect.x, box.rect.y, box.rect.w, box.rect.h, Colors.artifact.fadeAlpha(artifact.pulse / Ship.STATUS_CHANGE_PULSE_DURATION * 0.5));
			}
			string name = artifact.GetLocName();
			Draw.Text(name.Substring(0, Math.Min(3, name.Length)), box.rect.x + 2.0, box.rect.y + 2.0, null, Colors.artifact);
			if (box.IsHover())
			{
				g.tooltips.Add(box.rect.xy + new Vec(-140.0, 12.0), new TTText("<c=artifact>" + name + "</c>\n" + Loc.T("artifact." + artifact.Key() + ".desc", "")));
			}
			g.Pop();
		}
	}
}
