/// <summary>
/// An object in the middle row of a fight (drone, missile, asteroid, mine...), at column x. It
/// acts at its owner's turn end (GetActions), can be shot, and faces the player when targetPlayer.
/// </summary>
public class StuffBase
{
	public int x;

	public double xLerped;

	/// <summary>
	/// Flight progress: rises from 0 to 1 as it launches into the row, and past 1 once it flies
	/// off to hit a ship.
	/// </summary>
	public double yAnimation = 1.0;

	public bool targetPlayer;

	public bool fromPlayer;

	public bool bubbleShield;

	public string? droneNameAccordingToIsaac;

	/// <summary>
	/// Frames left to draw it hilighted (tooltips of actions that touch it set it).
	/// </summary>
	public int hilight;

	public virtual bool IsHostile() => false;

	public virtual bool IsFriendly() => false;

	public virtual bool Invincible() => false;

	public virtual bool Immovable() => false;

	public virtual Spr? GetIcon() => null;

	public virtual string? GetDialogueTag() => null;

	public virtual double GetWiggleAmount() => 0.0;

	public virtual double GetWiggleRate() => 0.0;

	public virtual List<string> PossibleDroneNames() => new List<string>();

	public virtual List<Tooltip> GetTooltips() => new List<Tooltip>();

	public virtual List<CardAction>? GetActions(State s, Combat c) => null;

	public virtual List<CardAction>? GetActionsOnDestroyed(State s, Combat c, bool wasPlayer, int worldX) => null;

	public virtual List<CardAction>? GetActionsOnBonkedWhileInvincible(State s, Combat c, bool wasPlayer, StuffBase thing) => null;

	public virtual List<CardAction>? GetActionsOnShotWhileInvincible(State s, Combat c, bool wasPlayer, int damage) => null;

	/// <summary>
	/// The burst drawn when it is destroyed: rocks crumble, the rest explode.
	/// </summary>
	public virtual void DoDestroyedEffect(State s, Combat c)
	{
		Vec pos = new Vec(x * 16.0, Combat.MIDROW_Y) + new Vec(7.5, 4.0);
		c.fx.Add(this is Asteroid or Geode ? new AsteroidExplosion { pos = pos } : new DroneExplosion { pos = pos });
	}

	/// <summary>
	/// Once it has left the row to hit a ship (a missile flying off): whether its flight is over.
	/// Objects that don't fly are done at once.
	/// </summary>
	public virtual bool GetIsDoneAnimatingAsExtraStuff() => true;

	public string MKGlossary(string key) => "midrow." + key;

	/// <summary>
	/// Where it is drawn relative to its cell: sliding between columns, rising from the ship that
	/// launched it, flying toward its target, and wiggling.
	/// </summary>
	public virtual Vec GetOffset(G g, bool doRound = true)
	{
		double wiggle = GetWiggleAmount();
		double rate = GetWiggleRate();
		Vec offset = new Vec((xLerped - x) * 16.0, 0.0);
		if (yAnimation < 1.0)
		{
			offset.y += (1.0 - yAnimation) * 24.0 * (fromPlayer ? 1 : -1);
		}
		else
		{
			offset.y += (yAnimation - 1.0) * 4.0 * (targetPlayer ? 1 : -1);
		}
		offset += new Vec(Math.Sin(g.state.time * rate * 2.0 + x), Math.Cos(g.state.time * rate * 3.0 + x * 1.7)) * wiggle;
		if (doRound)
		{
			offset = offset.round();
		}
		return offset;
	}

	public virtual void Render(G g, Vec v)
	{
		DrawWithHilight(g, Spr.drones_asteroid, v + GetOffset(g));
	}

	public void DrawWithHilight(G g, Spr spr, Vec v, bool flipX = false, bool flipY = false)
	{
		Draw.Sprite(spr, v.x, v.y, flipX, flipY);
		if (hilight > 0)
		{
			Draw.Sprite(spr, v.x, v.y, flipX, flipY, color: Colors.white.fadeAlpha(0.5), blend: BlendMode.Screen);
			hilight--;
		}
	}
}
