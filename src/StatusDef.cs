/// <summary>
/// How a status looks and counts (DB.statuses): its colour and border in the status row, its icon,
/// whether it helps its ship, and whether time stop freezes it.
/// </summary>
public class StatusDef
{
	/// <summary>
	/// Given in MakeAll as a six-digit hex string. It also fills the inside of the placeholder icon
	/// made when no art is loaded.
	/// </summary>
	public Color color;

	/// <summary>
	/// Null: the row's border is the colour blended with the default border.
	/// </summary>
	public Color? border;

	/// <summary>
	/// False unless set, so every status MakeAll leaves unmarked counts as not helping its ship,
	/// such as heat, corrode and the missing-crew statuses.
	/// </summary>
	public bool isGood;

	/// <summary>
	/// False unless set, so only the MakeAll entries that set it are frozen by time stop.
	/// </summary>
	public bool affectedByTimestop;

	/// <summary>
	/// The status's "icons_{status}" sprite.
	/// </summary>
	public Spr icon;

	/// <summary>
	/// Every status's definition, for DB.statuses. Time stop freezes the statuses that tick down at
	/// turn start or end (Ship.OnBeginTurn, Ship.OnAfterTurn).
	/// </summary>
	public static Dictionary<Status, StatusDef> MakeAll()
	{
		// No entry sets border, so every status row uses the blended default border. A status left
		// out of this table gets no definition and no icon. A repeated key would throw
		// ArgumentException when the initializer runs, because collection initializers call Add.
		Dictionary<Status, StatusDef> defs = new Dictionary<Status, StatusDef>
		{
			{ Status.shield, new StatusDef { color = new Color("4a9bff"), isGood = true } },
			{ Status.tempShield, new StatusDef { color = new Color("7ad7ff"), isGood = true, affectedByTimestop = true } },
			{ Status.maxShield, new StatusDef { color = new Color("4a9bff"), isGood = true } },
			{ Status.evade, new StatusDef { color = new Color("6effd5"), isGood = true } },
			{ Status.autododgeLeft, new StatusDef { color = new Color("6effd5"), isGood = true, affectedByTimestop = true } },
			{ Status.autododgeRight, new StatusDef { color = new Color("6effd5"), isGood = true, affectedByTimestop = true } },
			{ Status.autopilot, new StatusDef { color = new Color("6effd5"), isGood = true, affectedByTimestop = true } },
			{ Status.hermes, new StatusDef { color = new Color("6effd5"), isGood = true, affectedByTimestop = true } },
			{ Status.engineStall, new StatusDef { color = new Color("ff6a6a"), affectedByTimestop = true } },
			{ Status.lockdown, new StatusDef { color = new Color("ff6a6a"), affectedByTimestop = true } },
			{ Status.loseEvadeNextTurn, new StatusDef { color = new Color("ff6a6a") } },
			{ Status.droneShift, new StatusDef { color = new Color("b2f2ff"), isGood = true } },
			{ Status.heat, new StatusDef { color = new Color("ff8a1f") } },
			{ Status.corrode, new StatusDef { color = new Color("8aff3a") } },
			{ Status.overdrive, new StatusDef { color = new Color("ff4f6d"), isGood = true, affectedByTimestop = true } },
			{ Status.powerdrive, new StatusDef { color = new Color("ff4f6d"), isGood = true } },
			{ Status.boost, new StatusDef { color = new Color("ffd84a"), isGood = true } },
			{ Status.stunCharge, new StatusDef { color = new Color("ffe83a"), isGood = true, affectedByTimestop = true } },
			{ Status.stunSource, new StatusDef { color = new Color("ffe83a"), isGood = true } },
			{ Status.payback, new StatusDef { color = new Color("ff5c9e"), isGood = true } },
			{ Status.tempPayback, new StatusDef { color = new Color("ff5c9e"), isGood = true, affectedByTimestop = true } },
			{ Status.drawNextTurn, new StatusDef { color = new Color("c8b0ff"), isGood = true } },
			{ Status.drawLessNextTurn, new StatusDef { color = new Color("ff6a6a") } },
			{ Status.energyNextTurn, new StatusDef { color = new Color("3affd1"), isGood = true } },
			{ Status.energyLessNextTurn, new StatusDef { color = new Color("ff6a6a") } },
			{ Status.energyFragment, new StatusDef { color = new Color("3affd1"), isGood = true } },
			{ Status.temporaryCheap, new StatusDef { color = new Color("c8b0ff"), isGood = true, affectedByTimestop = true } },
			{ Status.timeStop, new StatusDef { color = new Color("b2f2ff"), isGood = true } },
			{ Status.survive, new StatusDef { color = new Color("ffffff"), isGood = true } },
			{ Status.perfectShield, new StatusDef { color = new Color("9fd0ff"), isGood = true, affectedByTimestop = true } },
			{ Status.backwardsMissiles, new StatusDef { color = new Color("ff6a6a"), affectedByTimestop = true } },
			{ Status.endlessMagazine, new StatusDef { color = new Color("ffb36a"), isGood = true } },
			{ Status.bubbleJuice, new StatusDef { color = new Color("7ad7ff"), isGood = true } },
			{ Status.ace, new StatusDef { color = new Color("6effd5"), isGood = true } },
			{ Status.serenity, new StatusDef { color = new Color("d0a0ff"), isGood = true } },
			{ Status.rockFactory, new StatusDef { color = new Color("b08a6a"), isGood = true } },
			{ Status.quarry, new StatusDef { color = new Color("a0e0ff"), isGood = true } },
			{ Status.shard, new StatusDef { color = new Color("a0e0ff"), isGood = true } },
			{ Status.maxShard, new StatusDef { color = new Color("a0e0ff"), isGood = true } },
			{ Status.crystalGrowth, new StatusDef { color = new Color("a0e0ff"), isGood = true } },
			{ Status.libra, new StatusDef { color = new Color("ffd84a"), isGood = true, affectedByTimestop = true } },
			{ Status.mitosis, new StatusDef { color = new Color("7ad7ff"), isGood = true } },
			{ Status.reflexiveCoating, new StatusDef { color = new Color("c0c0d0"), isGood = true } },
			{ Status.missingDizzy, new StatusDef { color = new Color("ff6a6a") } },
			{ Status.missingRiggs, new StatusDef { color = new Color("ff6a6a") } },
			{ Status.missingPeri, new StatusDef { color = new Color("ff6a6a") } },
			{ Status.missingIsaac, new StatusDef { color = new Color("ff6a6a") } },
			{ Status.missingDrake, new StatusDef { color = new Color("ff6a6a") } },
			{ Status.missingMax, new StatusDef { color = new Color("ff6a6a") } },
			{ Status.missingBooks, new StatusDef { color = new Color("ff6a6a") } },
			{ Status.missingCat, new StatusDef { color = new Color("ff6a6a") } },
		};
		// Only fields of the referenced StatusDef objects change here. The dictionary itself is
		// not modified, so changing them inside the foreach is allowed.
		foreach ((Status status, StatusDef def) in defs)
		{
			// Enum.Parse is case-sensitive and throws if no Spr member has the built name. Each
			// status therefore needs a matching sprite member; for example, a Key() of "shield"
			// needs Spr.icons_shield.
			def.icon = Enum.Parse<Spr>("icons_" + status.Key());
		}
		return defs;
	}

	/// <summary>
	/// With no art, each status's icon is made here as an 8x8 square in its colour, so the status
	/// row tells statuses apart. Needs the window's graphics device (none in tests).
	/// </summary>
	public static void MakeIconPlaceholders()
	{
		// MG.inst or its device may be null. Either way the method returns without touching
		// DB.sprites, so icons stay as they were.
		Microsoft.Xna.Framework.Graphics.GraphicsDevice? gd = MG.inst?.GraphicsDevice;
		if (gd == null)
		{
			return;
		}
		// Reads DB.statuses, so MakeAll's table must already be stored there with its icon keys
		// set.
		foreach (StatusDef def in DB.statuses.Values)
		{
			Microsoft.Xna.Framework.Graphics.Texture2D tex = new Microsoft.Xna.Framework.Graphics.Texture2D(gd, 8, 8);
			// SetData fills the texture row by row, so index i is column i % 8 and row i / 8.
			Microsoft.Xna.Framework.Color[] data = new Microsoft.Xna.Framework.Color[64];
			for (int i = 0; i < 64; i++)
			{
				// The border is one pixel wide: columns 0 and 7, the top row (i < 8) and the
				// bottom row (i >= 56). For example, i = 9 is row 1, column 1, so it is inside and
				// coloured; i = 15 is column 7, so it is black. That leaves a 6x6 coloured centre.
				bool edge = i % 8 == 0 || i % 8 == 7 || i < 8 || i >= 56;
				// Statuses that share a colour get identical squares; for example, shield and
				// maxShield both use the same hex.
				data[i] = (edge ? Colors.black : def.color).ToMgColor();
			}
			tex.SetData(data);
			// The indexer adds the entry or overwrites one already there. Each call makes new
			// textures and replaces the previous ones.
			DB.sprites[def.icon] = tex;
		}
	}
}
