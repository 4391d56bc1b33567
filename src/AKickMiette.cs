using FSPRO;

/// <summary>
/// Kicks the ball at column x by dir columns. It rolls until something stands in its way; a goal
/// in its path is scored (the goal's destruction decides who scored).
/// </summary>
public class AKickMiette : CardAction
{
	public int x;

	public int dir;

	public bool motherDidIt;

	public override void Begin(G g, State s, Combat c)
	{
		if (!c.stuff.TryGetValue(x, out StuffBase? ball) || dir == 0)
		{
			timer = 0.0;
			return;
		}
		int step = Math.Sign(dir);
		int pos = x;
		for (int i = 0; i < Math.Abs(dir); i++)
		{
			int next = pos + step;
			if (c.stuff.TryGetValue(next, out StuffBase? other))
			{
				if (other is FootballGoal)
				{
					c.DestroyDroneAt(s, next, motherDidIt);
				}
				break;
			}
			if ((c.leftWall is int left && next < left) || (c.rightWall is int right && next >= right))
			{
				break;
			}
			pos = next;
		}
		c.stuff.Remove(x);
		ball.x = pos;
		c.stuff[pos] = ball;
		Audio.Play(Event.Hits_DroneCollision);
	}
}
