/// <summary>
/// Ships in a fight: drawn with their parts, health bar and status row; hits through part traits,
/// shields and hull; statuses merged and capped as Ship.Set says; survive and death.
/// </summary>
public class ShipTests
{
	/// <summary>
	/// Supplies the State and Combat that damage calls take. Ships built by Target are not placed
	/// in this fight.
	/// </summary>
	private static (State, Combat) Fight()
	{
		State s = new State();
		s.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, 4321);
		Combat c = Combat.Make(s, new LightFighterFirstEnemyEver());
		s.route = c;
		return (s, c);
	}

	/// <summary>
	/// A ship with the given hull, a shield cap of 5 and no shield set. A hit at column x plus i
	/// lands on parts[i].
	/// </summary>
	private static Ship Target(int hull, params Part[] parts) => new Ship
	{
		hull = hull,
		hullMax = hull,
		shieldMaxBase = 5,
		parts = parts.ToList()
	};

	[Fact]
	public void StarterShipInAFightIsDrawnTakesAHitCarriesStatusesAndDies()
	{
		G g = new G();
		g.state.StartRun("artemis", new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }, 0, 4321);
		g.state.ChangeRoute(() => Combat.Make(g.state, new LightFighterFirstEnemyEver()));
		Combat c = Assert.IsType<Combat>(g.state.route);
		Ship ship = g.state.ship;
		for (int i = 0; i < 240; i++)
		{
			TestGame.Frame(g);
		}
		ship.Add(Status.evade, 2);
		ship.Add(Status.heat, 1);
		TestGame.Frame(g);
		// One part box per part on each side, keyed player or enemy, and one health bar per ship.
		Assert.Equal(ship.parts.Count, g.boxes.Count(b => b.key is UIKey k && k.k == UK.part && k.str == "player"));
		Assert.Equal(c.otherShip.parts.Count, g.boxes.Count(b => b.key is UIKey k && k.k == UK.part && k.str == "enemy"));
		Assert.Equal(2, g.boxes.Count(b => b.key?.k == UK.healthBar));
		Assert.Contains(g.boxes, b => b.key is UIKey k && k.k == UK.status && k.v == (int)Status.evade);
		Assert.Contains(g.boxes, b => b.key is UIKey k && k.k == UK.status && k.v == (int)Status.heat);

		// An enemy's 3-damage hit on the cockpit: the starting shield takes it first, then hull.
		ship.Set(Status.shield, 1);
		int hull = ship.hull;
		int cockpitX = ship.x + ship.parts.FindIndex(p => p.type == PType.cockpit);
		// 3 damage on 1 shield: the shield pops after taking 1, and the hull takes the other 2.
		DamageDone dd = ship.NormalDamage(g.state, c, 3, cockpitX);
		Assert.Equal(hull - 2, ship.hull);
		Assert.Equal(0, ship.Get(Status.shield));
		Assert.True(dd.hitHull);
		Assert.True(dd.poppedShield);
		Assert.Equal(2, dd.hullAmt);

		// At turn end heat at the trigger queues an overheat, which takes hull.
		ship.Set(Status.heat, ship.heatTrigger);
		// 120 frames let the queued overheat run before the hull is checked.
		ship.OnAfterTurn(g.state, c);
		for (int i = 0; i < 120; i++)
		{
			TestGame.Frame(g);
		}
		Assert.True(ship.hull < hull - 2);

		// 99 direct damage stops at hull 0 and sets deathProgress.
		ship.DirectHullDamage(g.state, c, 99);
		TestGame.Frame(g);
		Assert.Equal(0, ship.hull);
		Assert.NotNull(ship.deathProgress);
	}

	[Fact]
	public void SetMergesOpposingStatusesAndKeepsCaps()
	{
		Ship ship = Target(10);
		ship.evadeMax = 2;
		// Setting one autododge folds the other into it: right 2 and then left 1 become left 3,
		// and right is removed.
		ship.Set(Status.autododgeRight, 2);
		ship.Set(Status.autododgeLeft, 1);
		Assert.Equal(3, ship.Get(Status.autododgeLeft));
		Assert.False(ship.statusEffects.ContainsKey(Status.autododgeRight));

		// Draw more and draw less cancel, so 5 less against 3 more leaves 2 less. Energy 1 against
		// 1 removes both keys.
		ship.Set(Status.drawNextTurn, 3);
		ship.Set(Status.drawLessNextTurn, 5);
		Assert.Equal(0, ship.Get(Status.drawNextTurn));
		Assert.Equal(2, ship.Get(Status.drawLessNextTurn));
		ship.Add(Status.energyLessNextTurn, 1);
		ship.Add(Status.energyNextTurn, 1);
		Assert.False(ship.statusEffects.ContainsKey(Status.energyNextTurn));
		Assert.False(ship.statusEffects.ContainsKey(Status.energyLessNextTurn));

		// Shield is capped at shieldMaxBase 5 plus maxShield, so 9 becomes 5, and maxShield -2
		// lowers it to 3.
		ship.Set(Status.shield, 9);
		Assert.Equal(5, ship.Get(Status.shield));
		ship.Set(Status.maxShield, -2);
		Assert.Equal(-2, ship.Get(Status.maxShield));
		Assert.Equal(3, ship.Get(Status.shield));
		// evadeMax caps evade at 2 and loseEvadeNextTurn is capped at 1. Heat is floored at
		// heatMin -1, and a negative corrode is dropped.
		ship.Set(Status.evade, 5);
		Assert.Equal(2, ship.Get(Status.evade));
		ship.Set(Status.loseEvadeNextTurn, 4);
		Assert.Equal(1, ship.Get(Status.loseEvadeNextTurn));
		ship.heatMin = -1;
		ship.Set(Status.heat, -5);
		Assert.Equal(-1, ship.Get(Status.heat));
		ship.Set(Status.corrode, -3);
		Assert.False(ship.statusEffects.ContainsKey(Status.corrode));
	}

	[Fact]
	public void NormalDamageGoesThroughArmorThenTempShieldThenShieldThenHull()
	{
		(State s, Combat c) = Fight();
		Ship ship = Target(10, new Part { type = PType.wing, damageModifier = PDamMod.armor });
		ship.Set(Status.tempShield, 1);
		ship.Set(Status.shield, 1);
		// Armor takes 1 of the 3, temp shield 1 and shield 1, so no hull is lost.
		DamageDone dd = ship.NormalDamage(s, c, 3, 0);
		Assert.Equal(10, ship.hull);
		Assert.Equal(0, ship.Get(Status.shield) + ship.Get(Status.tempShield));
		Assert.False(dd.hitHull);
		Assert.True(dd.poppedShield);

		ship.Set(Status.shield, 2);
		// Armor cuts 5 to 4. Shield 2 takes 2 and the hull takes the other 2, going from 10 to 8.
		dd = ship.NormalDamage(s, c, 5, 0);
		Assert.Equal(8, ship.hull);
		Assert.Equal(2, dd.hullAmt);

		// Piercing skips armor and shields alike; a miss (no column) meets no part.
		ship.Set(Status.shield, 2);
		ship.NormalDamage(s, c, 3, 0, piercing: true);
		Assert.Equal(5, ship.hull);
		Assert.Equal(2, ship.Get(Status.shield));
		// With a null column no armor applies, so 1 damage takes 1 of the 2 shield.
		ship.NormalDamage(s, c, 1, null);
		Assert.Equal(1, ship.Get(Status.shield));
	}

	[Fact]
	public void PartTraitsChangeTheHit()
	{
		(State s, Combat c) = Fight();
		Part brittle = new Part { type = PType.wing, damageModifier = PDamMod.brittle, brittleIsHidden = true };
		Part ares = new Part { type = PType.cannon, damageModifier = PDamMod.armor, damageModifierOverrideWhileActive = PDamMod.none, active = true };
		Ship ship = Target(30, new Part { type = PType.wing, damageModifier = PDamMod.weak }, brittle, ares, new Part { type = PType.cockpit, invincible = true, damageModifier = PDamMod.weak });
		// At x 4 the parts sit at columns 4 to 7: weak wing, brittle wing, armored cannon and
		// invincible cockpit.
		ship.x = 4;
		// Weak turns 2 into 3, so hull goes from 30 to 27. Brittle turns 3 into 6, down to 21, and
		// shows itself. The active cannon uses its none override (19), the inactive one is armored
		// and takes 1 (18), and the invincible cockpit takes nothing.
		ship.NormalDamage(s, c, 2, 4);
		Assert.Equal(27, ship.hull);
		ship.NormalDamage(s, c, 3, 5);
		Assert.Equal(21, ship.hull);
		Assert.False(brittle.brittleIsHidden);
		ship.NormalDamage(s, c, 2, 6);
		Assert.Equal(19, ship.hull);
		ares.active = false;
		ship.NormalDamage(s, c, 2, 6);
		Assert.Equal(18, ship.hull);
		ship.NormalDamage(s, c, 5, 7);
		Assert.Equal(18, ship.hull);
	}

	[Fact]
	public void SurviveAndPerfectShieldKeepTheShipStanding()
	{
		(State s, Combat c) = Fight();
		Ship ship = Target(3, new Part { type = PType.cockpit });
		ship.Set(Status.perfectShield, 1);
		// Perfect shield absorbs all 5 damage.
		ship.NormalDamage(s, c, 5, 0);
		Assert.Equal(3, ship.hull);
		ship.Set(Status.perfectShield, 0);
		ship.Set(Status.survive, 2);
		// Survive 2 stops the hull at 1 and spends one. The next hit spends the last and still
		// leaves 1, and the one after reaches 0.
		ship.NormalDamage(s, c, 5, 0);
		Assert.Equal(1, ship.hull);
		Assert.Equal(1, ship.Get(Status.survive));
		ship.NormalDamage(s, c, 5, 0);
		Assert.Equal(1, ship.hull);
		ship.NormalDamage(s, c, 5, 0);
		Assert.Equal(0, ship.hull);
	}
}
