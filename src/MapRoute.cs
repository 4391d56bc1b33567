/// <summary>
/// The zone's map: its nodes in rows, the ones the ship can reach clickable. Travelling to a node
/// starts its fight or its event. Back on the map, the won fight's rewards are taken one by one;
/// after the boss the ship goes on to the next zone.
/// </summary>
public class MapRoute : Route, OnMouseDown
{
	public override bool CanBeDeadHere() => false;

	public override MusicState? GetMusic(G g) => new MusicState
	{
		scene = g.state.map.GetSongIdForMap(g.state)
	};

	public static string MapName(G g, MapBase map)
	{
		string name = map.GetType().Name;
		return Loc.T("map." + name + ".name", name switch
		{
			"MapFirst" => "SECTOR ONE",
			"MapLawless" => "LAWLESS SECTOR",
			"MapThree" => "SECTOR THREE",
			"MapDemo" => "DEMO SECTOR",
			_ => "???"
		});
	}

	public static Vec NodePos(MapBase map, MapNode node)
	{
		int count = map.nodes.Count((MapNode n) => n.row == node.row);
		return new Vec(50 + node.row * 52, 140.0 + (node.col - (count - 1) / 2.0) * 50.0);
	}

	public override void Render(G g)
	{
		State s = g.state;
		MapBase map = s.map;
		if (TakeRewards(g))
		{
			return;
		}
		if (s.rewardsQueue.actions.Count == 0 && map.IsAtBoss() && map.GetNextZone() is MapBase next)
		{
			s.EnterZone(next);
			return;
		}
		if (s.rewardsQueue.actions.Count == 0 && map.IsAtBoss() && map.GetNextZone() == null && map.GetEndingNode() is string end)
		{
			s.ChangeRoute(() => new Dialogue(s, end));
			return;
		}
		Draw.Fill(map.GetPrimaryColor().gain(0.5));
		BGComponents.NormalStars(g, map.age, Vec.Zero);
		Draw.Text(MapName(g, map), 240.0, 12.0, null, Colors.textBold, null, null, null, TAlign.Center);
		List<int> reachable = map.GetReachableNodes();
		foreach (MapNode node in map.nodes)
		{
			Vec a = NodePos(map, node);
			foreach (int n in node.next)
			{
				Vec b = NodePos(map, map.nodes[n]);
				for (double t = 0.2; t < 0.85; t += 0.1)
				{
					Draw.Rect(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, 1.0, 1.0, Colors.textFaint);
				}
			}
		}
		for (int i = 0; i < map.nodes.Count; i++)
		{
			MapNode node = map.nodes[i];
			Vec v = NodePos(map, node);
			bool canGo = reachable.Contains(i);
			Box box = g.Push(new UIKey(UK.map_node, i), new Rect(v.x - 8.0, v.y - 8.0, 16.0, 16.0), null, false, false, !canGo, ReticleMode.Quad, canGo ? this : null);
			Color color = (map.currentNode == i) ? Colors.textBold : (node.visited ? Colors.textFaint : (canGo ? (box.IsHover() ? Colors.buttonBoxHover : Colors.textMain) : Colors.buttonBoxNormal));
			Draw.Rect(box.rect.x, box.rect.y, box.rect.w, box.rect.h, color);
			Draw.Text(NodeLabel(node), v.x, v.y + 10.0, null, canGo ? Colors.textMain : Colors.textFaint, null, null, null, TAlign.Center);
			if (box.IsHover() && node.ai != null)
			{
				g.tooltips.Add(box.rect.xy + new Vec(0.0, 20.0), new TTText(node.ai.GetLocName()));
			}
			g.Pop();
		}
	}

	public static string NodeLabel(MapNode node)
	{
		if (node.ai == null)
		{
			return Loc.T("map.node.event", "EVENT");
		}
		return node.battleType switch
		{
			BattleType.Boss => Loc.T("map.node.boss", "BOSS"),
			BattleType.Elite => Loc.T("map.node.elite", "ELITE"),
			_ => Loc.T("map.node.fight", "FIGHT")
		};
	}

	/// <summary>
	/// Runs the next queued reward; true while one shows its own screen.
	/// </summary>
	public bool TakeRewards(G g)
	{
		State s = g.state;
		if (s.rewardsQueue.actions.Count == 0)
		{
			return false;
		}
		Combat fake = Combat.Make(s, new FakeCombatForCardRewards());
		while (s.rewardsQueue.Dequeue() is CardAction action)
		{
			Route? r = action.BeginOrRouteHelper(g, s, fake);
			if (r != null)
			{
				s.route = r;
				return true;
			}
		}
		return false;
	}

	public void OnMouseDown(G g, Box b)
	{
		if (b.key is UIKey { k: UK.map_node } key)
		{
			Travel(g, key.v);
		}
	}

	/// <summary>
	/// Goes to a node the ship can reach: its fight begins, or its event.
	/// </summary>
	public void Travel(G g, int i)
	{
		State s = g.state;
		if (!s.map.GetReachableNodes().Contains(i))
		{
			return;
		}
		Audio.Play(FSPRO.Event.Click);
		MapNode node = s.map.nodes[i];
		s.map.currentNode = i;
		node.visited = true;
		if (node.ai is AI ai)
		{
			s.ChangeRoute(() => Combat.Make(s, ai));
			return;
		}
		s.rngCurrentEvent = s.rngZone.Offshoot();
		string? key = s.map.GetEventNode(s);
		if (key != null)
		{
			s.ChangeRoute(() => new Dialogue(s, key, null));
		}
	}
}
