public class StoryDebugTmp
{
	[Fact]
	public void Dbg()
	{
		G g = new G();
		g.state.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, 7);
		State s = g.state;
		s.route = Combat.Make(s, new WideCruiser());
		Combat c = (Combat)s.route;
		for (int i = 0; i < 200 && c.routeOverride == null; i++) TestGame.Frame(g);
		Dialogue d = (Dialogue)c.routeOverride;
		string log = "";
		for (int i = 0; i < 10; i++) {
			TestGame.Frame(g);
			var box = g.boxes.Where(b => b.rect.Contains(new Vec(240,135))).OrderBy(b => b.depth).LastOrDefault();
			log += $"[{i} ro={c.routeOverride?.GetType().Name} line={d.lineIndex} done={d.done} hit={box?.key} depth={box?.depth} n={g.boxes.Count(b=>b.key?.k==UK.dialogue_next)}]";
			Input.fakeClick = new Vec(240, 200);
		}
		Assert.Fail(log);
	}
}
