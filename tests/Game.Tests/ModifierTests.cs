/*
 * Each test fights a harmless enemy that reports the modifier under test, then checks what Combat
 * did with it. Walls and the background are set when the fight is made. Midrow objects and
 * statuses change at each EndTurn, and energy and icons follow the turn number. The last test
 * swaps in each concrete background type and draws a frame with it.
 */
using static TestGame;

/// <summary>
/// Fight modifiers and backgrounds as Combat runs them: setup at the fight's start, the
/// environment's turn before each player turn, and the background drawn each frame.
/// </summary>
public class ModifierTests
{
	/// <summary>
	/// A harmless enemy fought under the given modifier.
	/// </summary>
	private class Idle : AI
	{
		public FightModifier? mod;

		public override Ship BuildShipForSelf(State s) => new Ship
		{
			x = 7,
			hull = 10,
			hullMax = 10,
			ai = this,
			parts = new List<Part>
			{
				new Part { type = PType.wing, key = "wing" },
				new Part { type = PType.cockpit, key = "cockpit" },
				new Part { type = PType.wing, key = "wing2" }
			}
		};

		/// <summary>
		/// Combat asks the enemy for its modifier, so whatever is stored in mod is what the fight
		/// runs under.
		/// </summary>
		public override FightModifier? GetModifier(State s, Combat c) => mod;
	}

	private static (G, Combat) Fight(FightModifier mod) => TestGame.Fight(new Idle { mod = mod });

	[Fact]
	public void SolarWindMovesTheMidrowBeforeEachPlayerTurnUnderItsOwnBackground()
	{
		(G g, Combat c) = Fight(new MSolarWind { dir = -2 });
		Assert.IsType<BGUnderwater>(c.bg);
		Asteroid rock = new Asteroid { x = 10 };
		c.stuff[10] = rock;
		// With dir -2 the rock at column 10 moves to 8, both as its stuff key and as its own x,
		// then to 6 after the next EndTurn.
		EndTurn(g, c);
		Assert.Same(rock, c.stuff[8]);
		Assert.Equal(8, rock.x);
		EndTurn(g, c);
		Assert.Same(rock, c.stuff[6]);
	}

	[Fact]
	public void ConveyorSetsSharpWallsAndCarriesTheMidrowIntoThem()
	{
		(G g, Combat c) = Fight(new MConveyor());
		Assert.IsType<BGConveyor>(c.bg);
		Assert.Equal((5, 15, 2), (c.leftWall, c.rightWall, c.wallDamage));
		Asteroid near = new Asteroid { x = 10 };
		Asteroid atWall = new Asteroid { x = 14 };
		c.stuff[10] = near;
		c.stuff[14] = atWall;
		// The conveyor carries things 2 columns right. The asteroid at 10 lands at 12, while the
		// one at 14 would reach 16, past the right wall at 15, and is gone from the midrow.
		EndTurn(g, c);
		Assert.Same(near, c.stuff[12]);
		Assert.DoesNotContain(atWall, c.stuff.Values);
	}

	[Fact]
	public void WallModifiersWallTheFightInFromItsStart()
	{
		(G _, Combat walls) = Fight(new MWalls());
		Assert.Equal((3, 17), (walls.leftWall, walls.rightWall));
		Assert.Null(walls.wallDamage);
		(G _, Combat right) = Fight(new MOneWall { onTheRightSide = true, sharp = 1 });
		Assert.Equal((null, 16, 1), (right.leftWall, right.rightWall, right.wallDamage));
		(G _, Combat left) = Fight(new MOneWall { onTheRightSide = false });
		Assert.Equal((3, null), (left.leftWall, left.rightWall));
		(G _, Combat trapped) = Fight(new MTrapped { onTheRightSide = false });
		Assert.Equal((3, 16, null, null), (trapped.leftWall, trapped.rightForcefield, trapped.rightWall, trapped.leftForcefield));
		(G _, Combat stone) = Fight(new MStoneGuyWalls());
		Assert.Equal((5, 16), (stone.leftWall, stone.rightWall));
		Assert.IsType<BGStoneGuy>(stone.bg);
	}

	[Fact]
	public void BinaryStarGivesOneMoreEnergyOnOddTurnsAndOneLessOnEvenTurns()
	{
		(G g, Combat c) = Fight(new MBinaryStar());
		int baseEnergy = g.state.ship.baseEnergy;
		// Turn 1 is odd, so energy starts one above the ship's base. Turn 2 gives one below, and
		// the icon switches to its bad variant.
		Assert.Equal((1, baseEnergy + 1), (c.turn, c.energy));
		Assert.Equal(Spr.icons_env_binaryStar, c.modifier!.Icon());
		EndTurn(g, c);
		Assert.Equal((2, baseEnergy - 1), (c.turn, c.energy));
		Assert.Equal(Spr.icons_env_binaryStarBad, c.modifier.Icon());
		EndTurn(g, c);
		Assert.Equal((3, baseEnergy + 1), (c.turn, c.energy));
	}

	[Fact]
	public void IonStormSapsBothShieldsFromTheSecondTurnAndSolarFlareHeatsBothFromTheFirst()
	{
		(G g, Combat c) = Fight(new MIonStorm());
		g.state.ship.Set(Status.shield, 3);
		c.otherShip.Set(Status.shield, 3);
		// Both shields drop from 3 to 1 at the first EndTurn, the one that leads into turn 2.
		EndTurn(g, c);
		Assert.Equal(1, g.state.ship.Get(Status.shield));
		Assert.Equal(1, c.otherShip.Get(Status.shield));
		(G g2, Combat flare) = Fight(new MSolarFlare());
		Assert.IsType<BGSupernova>(flare.bg);
		Assert.Equal(1, g2.state.ship.Get(Status.heat));
		Assert.Equal(1, flare.otherShip.Get(Status.heat));
	}

	[Fact]
	public void MinefieldFillsTheMidrowAndEveryBackgroundDrawsInAFight()
	{
		(G g, Combat c) = Fight(new MMinefield { mineFillChance = 1.0 });
		// A fill chance of 1.0 yields 90 mines, each stored under its own x column.
		Assert.Equal(90, c.stuff.Count);
		Assert.All(c.stuff, kv => Assert.Equal(kv.Key, Assert.IsType<SpaceMine>(kv.Value).x));
		foreach (Type t in typeof(BG).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(BG)) && !t.IsAbstract))
		{
			c.bg = (BG)Activator.CreateInstance(t)!;
			TestGame.Frame(g);
		}
	}
}
