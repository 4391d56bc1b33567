public class RunScratchTests
{
	[Fact]
	public void Explore()
	{
		G g = new G();
		g.state.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, 7);
		g.state.route = new MapRoute();
		string? key = DB.story.Query(g.state, NodeType.@event);
		Console.WriteLine("EVENTKEY " + key);
		MapRoute map = (MapRoute)g.state.route;
		int first = g.state.map.GetReachableNodes()[0];
		map.Travel(g, first);
		Combat c = (Combat)g.state.route;
		c.otherShip.hull = 0;
		g.CloseRoute(c);
		for (int i = 0; i < 3; i++) { TestGame.Frame(g); Console.WriteLine("ROUTE " + g.state.route?.GetType().Name + " q=" + g.state.rewardsQueue.actions.Count); }
		g.CloseRoute(g.state.route!);
		for (int i = 0; i < 3; i++) { TestGame.Frame(g); Console.WriteLine("ROUTE " + g.state.route?.GetType().Name + " q=" + g.state.rewardsQueue.actions.Count); }
		int ev = g.state.map.nodes.FindIndex(n => n.ai == null && n.row == 1);
		Console.WriteLine("EV " + ev + " reach " + string.Join(",", g.state.map.GetReachableNodes()));
		g.state.map.currentNode = g.state.map.nodes.FindIndex(n => n.next.Contains(ev));
		map = (MapRoute)g.state.route!;
		map.Travel(g, ev);
		Console.WriteLine("ROUTE " + g.state.route?.GetType().Name);
		for (int i = 0; i < 3; i++) { TestGame.Frame(g); Console.WriteLine("ROUTE " + g.state.route?.GetType().Name); }
	}
}
